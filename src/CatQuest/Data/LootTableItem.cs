using System;

namespace CatQuest.Data
{
    /// <summary>
    /// One weighted loot entry.
    /// </summary>
    [Serializable]
    public class LootTableItem
    {
        public EquipmentItemData item;
        public int weight;
    }
}

using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Weighted loot list shared by chests.
    /// </summary>
    public class LootTable : ScriptableObject
    {
        public LootTableItem[] list;
    }
}

/*
 * Holds one piece of equipment as its item data plus an upgrade level, and derives its four combat
 * stats on every read by passing the item's base stat, the matching growth multiplier from the
 * shared game config, and the level to Formula.GetEquipmentStatValue.
 */
using CatQuest;
[System.Serializable]
public class Equipment
{
    public int level;
    public int prevLevel = 1;
    public CatQuest.Data.EquipmentItemData itemData;
    
    public Equipment(CatQuest.Data.EquipmentItemData itemData, int level = 1)
    {
        this.level = level;
        // prevLevel starts equal to the given level, overriding the field initializer of 1.
        this.prevLevel = level;
        this.itemData = itemData;
    }

    /// <summary>
    /// Computed on each access rather than cached, so the stats follow later changes to level or to
    /// the shared config.
    /// </summary>
    public int defence => Formula.GetEquipmentStatValue(itemData.defence, Contexts.sharedInstance.config.gameConfig.value.equipmentDefenseGrowthMultiplier, level); 
    public int health => Formula.GetEquipmentStatValue(itemData.health, Contexts.sharedInstance.config.gameConfig.value.equipmentHealthGrowthMultiplier, level); 
    public int attack => Formula.GetEquipmentStatValue(itemData.attack, Contexts.sharedInstance.config.gameConfig.value.equipmentAttackGrowthMultiplier, level); 
    public int magic => Formula.GetEquipmentStatValue(itemData.magic, Contexts.sharedInstance.config.gameConfig.value.equipmentMagicGrowthMultiplier, level); 
}

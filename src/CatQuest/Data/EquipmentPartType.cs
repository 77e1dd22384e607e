namespace CatQuest.Data {

    /// <summary>
    /// Equipment slot; also the index into the three equipped items of a hero.
    /// </summary>
    public enum EquipmentPartType {
        Head,
        Body,
        Weapon,
    }
}

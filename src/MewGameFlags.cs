/// <summary>
/// Mew Game modifiers chosen for a playthrough.
/// </summary>
[System.Flags]
public enum MewGameFlags {
    None = 0,
    LevelOne = 1 << 0,
    NakedPaws = 1 << 1,
    NoUpgrades = 1 << 2,
    PurreMagic = 1 << 3,
    FureverAlone = 1 << 4,
    NineLives = 1 << 5,
    FastFurwards = 1 << 6,
    RufferEnemies = 1 << 7,
    All = LevelOne | NakedPaws | NoUpgrades | PurreMagic | FureverAlone | NineLives | FastFurwards | RufferEnemies,
}

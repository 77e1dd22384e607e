/// <summary>
/// Integer stat read by PlayerGetIntStat.
/// </summary>
public enum PlayerIntStatEnum {
    Level,
    Health,
    Mana,
    Attack,
    Magic,
    Defence,
    PhysicalBuff,
    MagicalBuff,
    PhysicalResistance,
}

/// <summary>
/// Stat that a Stat_Mod spell effect changes.
/// </summary>
public enum StatModType {
    AttackStat,
    MagicStat,
    Defence,
    AttackSpeed,
    Move_Speed,
    Shielding,
    Physical_Element_Buff,
    Fire_Element_Buff,
    Ice_Element_Buff,
    Lightning_Element_Buff,
    Arcane_Element_Buff,
    Physical_Element_Resist,
    Fire_Element_Resist,
    Ice_Element_Resist,
    Lightning_Element_Resist,
    Arcane_Element_Resist,
}

/// <summary>
/// Unit state bits that spells grant.
/// </summary>
[System.Flags]
public enum SpellFlags {
    None = 0,
    FurryShield = 1 << 0,
    Graviruff = 1 << 1,
}

/// <summary>
/// What a spell effect does.
/// </summary>
public enum SpellEffectType {
    Damage,
    Heal,
    Knockback,
    Pull,
    LifeSteal,
    ManaShare,
    Mana_Regen,
    Stat_Mod,
    SpellFlag,
    UnitFlag,
    UnitScale,
    SpellCast,
    Invincibility,
}

/// <summary>
/// How effective a hit is, from the element matchup; picks the hit effects and combat text.
/// </summary>
public enum DamageType {
    None,
    Neutral,
    Strong,
    Weak,
    Shielded,
}

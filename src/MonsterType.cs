/// <summary>
/// Family of a monster, matching its skin data.
/// </summary>
public enum MonsterType {
    Basic,
    Humanoid,
    Flying,
    Flying2,
    Dragon,
    Shooter,
    Water,
    Aelius,
}

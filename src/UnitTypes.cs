/// <summary>
/// Which unit kinds a projectile or trigger affects.
/// </summary>
[System.Flags]
public enum UnitTypes {
    Player = 1 << 0,
    Monster = 1 << 1,
}

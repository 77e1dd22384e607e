/// <summary>
/// The royal arts (special moves) the player has unlocked.
/// </summary>
[System.Flags]
public enum RoyalArtsFlags {
    None = 0,
    RollAttack = 1 << 0,
    DashSlash = 1 << 1,
    WaterWalk = 1 << 2,
    RoyalSmash = 1 << 3,
    FourArts = RollAttack | DashSlash | WaterWalk | RoyalSmash,
}

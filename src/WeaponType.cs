/// <summary>
/// Melee or ranged weapon.
/// </summary>
public enum WeaponType {
    Melee,
    Ranged,
}

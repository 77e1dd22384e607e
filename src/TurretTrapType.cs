/// <summary>
/// Turret trap variant.
/// </summary>
public enum TurretTrapType {
    Ruins,
}

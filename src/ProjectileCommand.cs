/// <summary>
/// Command to the projectile system.
/// </summary>
public enum ProjectileCommand {
    Spawn,
}

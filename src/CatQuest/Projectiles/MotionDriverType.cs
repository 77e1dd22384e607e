namespace CatQuest.Projectiles {

    /// <summary>
    /// How a projectile motion phase is driven.
    /// </summary>
    public enum MotionDriverType {
        Throw,
        Guidance,
    }
}

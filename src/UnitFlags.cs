/// <summary>
/// State bits of a unit.
/// </summary>
[System.Flags]
public enum UnitFlags {
    /// <summary>
    /// None is 0: masking any value with it gives 0, and HasFlag(None) is always true, so test for
    /// None with equality.
    /// </summary>
    None = 0,
    /// <summary>
    /// Each member is a single bit (bits 0 to 21), so states combine with | and are tested with
    /// &amp;.
    /// </summary>
    CannotMove = 1 << 0,
    CannotMoveOnItsOwn = 1 << 1,
    CannotAttack = 1 << 2,
    CannotDashAttack = 1 << 3,
    CannotRoll = 1 << 4,
    CannotSwap = 1 << 5,
    CanSwapTeleport = 1 << 6,
    CannotTeleport = 1 << 7,
    CannotGetHit = 1 << 8,
    CannotGetHitByTurret = 1 << 9,
    CannotTakeDamage = 1 << 10,
    CannotBeTargeted = 1 << 11,
    CannotBeSpiked = 1 << 12,
    CannotTriggerPortal = 1 << 13,
    CannotTriggerInteractable = 1 << 14,
    CannotPlayDeathSFX = 1 << 15,
    CannotPlayDeathVFX = 1 << 16,
    CannotSpawnDrops = 1 << 17,
    DieAnimStarted = 1 << 18,
    DieAnimEnded = 1 << 19,
    WakeAnimStart = 1 << 20,
    WakeAnimEnded = 1 << 21,
}

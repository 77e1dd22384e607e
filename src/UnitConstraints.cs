/// <summary>
/// Per-unit-type restrictions set in UnitData.
/// </summary>
[System.Flags]
public enum UnitConstraints {
    CannotMove = 1 << 0,
    CannotAttack = 1 << 1,
    CannotTurn = 1 << 2,
    CannotGetKnockback = 1 << 3,
    CannotBeSpiked = 1 << 4,
    CannotTargetCompanion = 1 << 5,
}

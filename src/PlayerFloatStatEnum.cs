/// <summary>
/// Float stat read by PlayerGetFloatStat.
/// </summary>
public enum PlayerFloatStatEnum {
    MoveSpeed,
    AttackSpeed,
    AttackRange,
    ChargeRange,
}

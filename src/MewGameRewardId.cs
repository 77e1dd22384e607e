/// <summary>
/// Key of a Mew Game reward.
/// </summary>
public enum MewGameRewardId {
    FirstKingSet,
}

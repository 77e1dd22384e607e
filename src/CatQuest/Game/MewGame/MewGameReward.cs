/*
 * Plain data for one reward: set id, count, tier and level.
 */
namespace CatQuest.Game.MewGame
{
	public class MewGameReward
	{
		public MewGameRewardId rewardId;

		public int rewardCount;

		public int rewardTier;

		public int rewardLevel;
	}
}

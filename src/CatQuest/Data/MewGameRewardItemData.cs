using System;
using CatQuest.Game.MewGame;

namespace CatQuest.Data
{
    /// <summary>
    /// Rewards for finishing a Mew Game: one loot per reward tier (tier 1 at index 0).
    /// </summary>
    public class MewGameRewardItemData : BaseDatabaseEntry
    {
        /// <summary>
        /// The weighted items of one tier and the level they are given at.
        /// </summary>
        [Serializable]
        public class Loot
        {
            public int level;
            public LootTableItem[] possibleRewards;
        }

        public MewGameRewardId rewardId;
        public string clusterRewardTerm;
        public Loot[] loots;
    }
}

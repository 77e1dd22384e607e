/*
 * Turns a mod selection into a reward from the FirstKingSet database entry. The number of mods is
 * the tier, a 1-based index into that entry's loots, each of which holds a base level and a
 * weighted loot table. GetRewardObject builds the reward, GetRewardLabel describes it, and
 * RollEquipment draws one item from the table by weight.
 */
using CatQuest.Data;
using I2.Loc;
using UnityEngine;

namespace CatQuest.Game.MewGame
{
	public static class MewGameConstants
	{
		public const string FullRewardFormatString = "{0}, {1}";

		public const string FullRewardFormatString_Japanese = "{0}{1}";

		private static MewGameRewardDatabase Database
		{
			get
			{
				return BaseDatabase<MewGameRewardDatabase, MewGameRewardItemData>.Instance;
			}
		}

		/// <summary>
		/// Sums the weights, rolls in [0, sum), then walks the running total. Weights 1 and 3 give
		/// a sum of 4; a roll of 0 picks the first item and rolls of 1 to 3 pick the second. An
		/// empty table or all-zero weights rolls 0, matches nothing and returns null.
		/// </summary>
		private static EquipmentItemData SelectItemReward(LootTableItem[] lootTable)
		{
			int weightSum = 0;
			foreach (LootTableItem lootTableItem in lootTable)
			{
				weightSum += lootTableItem.weight;
			}
			int roll = Random.Range(0, weightSum);
			weightSum = 0;
			foreach (LootTableItem lootTableItem in lootTable)
			{
				weightSum += lootTableItem.weight;
				if (roll < weightSum)
				{
					return lootTableItem.item;
				}
			}
			return null;
		}

		private static LootTableItem[] GetPossibleRewards(MewGameReward reward)
		{
			MewGameRewardItemData entry = Database.GetEntry(reward.rewardId);
			// The tier is 1-based, so tier 1 reads loots[0].
			return entry.loots[reward.rewardTier - 1].possibleRewards;
		}

		private static int GetRewardLevel(MewGameReward reward)
		{
			MewGameRewardItemData entry = Database.GetEntry(reward.rewardId);
			return entry.loots[reward.rewardTier - 1].level;
		}

		public static EquipmentItemData RollEquipment(MewGameReward reward)
		{
			return SelectItemReward(GetPossibleRewards(reward));
		}

		/// <summary>
		/// Counts the set bits, so flags 0b101 give 2 mods, then builds the reward from that count.
		/// </summary>
		public static MewGameReward GetRewardObject(MewGameFlags flags, int mewGamePlusLevel = 0)
		{
			int modCount = 0;
			for (int remainingFlags = (int)flags; remainingFlags != 0; remainingFlags >>= 1)
			{
				if ((remainingFlags & 1) != 0)
				{
					modCount++;
				}
			}
			return GetRewardObject(modCount, mewGamePlusLevel);
		}

		public static MewGameReward GetRewardObject(int modCount, int mewGamePlusLevel)
		{
			MewGameReward mewGameReward = new MewGameReward();
			mewGameReward.rewardId = MewGameRewardId.FirstKingSet;
			mewGameReward.rewardCount = 1;
			// The mod count becomes the tier directly.
			mewGameReward.rewardTier = modCount;
			// The final level comes from Formula applied to the tier's base level and the New Game
			// Plus level.
			mewGameReward.rewardLevel = Formula.MewGamePlusCompletionReward(GetRewardLevel(mewGameReward), mewGamePlusLevel);
			return mewGameReward;
		}

		public static string GetRewardLabel(MewGameReward reward)
		{
			LootTableItem[] possibleRewards = GetPossibleRewards(reward);
			string result;
			// A table with one item is labelled with that item's name. A larger table is labelled
			// with the entry's cluster term, which is the only branch that drops the separator for
			// Japanese.
			if (possibleRewards.Length == 1)
			{
				string term = possibleRewards[0].item.itemNameTerm;
				result = string.Format("{0}, {1}", LocalizationHelper.Translate(term), string.Format(ScriptLocalization.Script.LEVEL_FORMAT_PASCALCASE, reward.rewardLevel));
			}
			else
			{
				string term = Database.GetEntry(reward.rewardId).clusterRewardTerm;
				string arg = (LocalizationManager.CurrentLanguage != "Japanese") ? "{0}, {1}" : "{0}{1}";
				result = string.Format(arg, LocalizationHelper.Translate(term), string.Format(ScriptLocalization.Script.LEVEL_FORMAT_PASCALCASE, reward.rewardLevel));
			}
			return result;
		}
	}
}

/*
 * Static game-balance math: experience curves, attack and move speed multipliers, stats that grow
 * with level, damage, mana and healing, sprite sorting order, drop amounts, upgrade costs,
 * blending, random offsets and new-game-plus scaling. Most methods are pure functions of their
 * arguments. GetExpToNextLevel is the exception: it reads the shared game state and config, and
 * writes the static reduction field before using it. ExponentialBlend reads Time.fixedDeltaTime,
 * and the range helpers draw from UnityEngine.Random. The stat and upgrade-cost helpers recurse
 * one level at a time, adding each level's share to a running total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;

namespace CatQuest
{
	public static class Formula
	{
		/// <summary>
		/// Fraction removed from the required experience; GetExpToNextLevel resets it to 0 and then
		/// sets it again on every call.
		/// </summary>
		private static float expRequiredReduction = 0f;

		/// <summary>
		/// Resetting first keeps a reduction from an earlier mew game from carrying over. Example:
		/// level 4 gives 4^1.5 = 8, times 50 = 400; with a reduction of 0.25 that becomes 300.
		/// </summary>
		public static int GetExpToNextLevel(int currentLevel)
		{
			// Mew game check
			expRequiredReduction = 0f;
			if (Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.NakedPaws))
			{
				expRequiredReduction = Contexts.sharedInstance.config.gameConfig.value.mewGameSettings.reduceExpRequired;
			}

			return Mathf.FloorToInt(Mathf.Pow(currentLevel, 1.5f) * 50f * (1f - expRequiredReduction));
		}

		/// <summary>
		/// Both inputs are percentages, so 100 + 20 gives a multiplier of 1.2.
		/// </summary>
		public static float GetAttackSpeedMultiplier(int attackSpeed, int increasedAttackSpeed)
		{
			return (float)(attackSpeed + increasedAttackSpeed) * 0.01f;
		}

		/// <summary>
		/// Attacks per second: with a multiplier of 1.2 and attackTime 0.6 this gives 2.0, and
		/// GetAttackInterval turns that into 0.5 seconds.
		/// </summary>
		public static float GetAttackSpeed(float attackTime, int attackSpeed, int increasedAttackSpeed)
		{
			return GetAttackSpeedMultiplier(attackSpeed, increasedAttackSpeed) / attackTime;
		}

		public static float GetAttackInterval(float attackTime, int attackSpeed, int increasedAttackSpeed)
		{
			return 1f / GetAttackSpeed(attackTime, attackSpeed, increasedAttackSpeed);
		}

		/// <summary>
		/// A zero base returns 1 so the ratio never divides by zero.
		/// </summary>
		public static float GetMoveSpeedMultiplier(FloatStat ms)
		{
			if (ms.baseValue == 0f)
			{
				return 1f;
			}
			return ms.Value / ms.baseValue;
		}

		/// <summary>
		/// Maps moveSpeed linearly from [base, max] onto [1, multiplierMax]. Example: base 4, max
		/// 8, multiplierMax 2 and speed 6 give 0.5 * 1 + 1 = 1.5. The result is not clamped, so
		/// speeds past max go above multiplierMax. When max is not above base, the method returns
		/// max / base instead.
		/// </summary>
		public static float GetMoveSpeedMultiplierPlayer(float moveSpeed, float baseMoveSpeed, float maxMoveSpeed, float multiplierMax)
		{
			if (baseMoveSpeed <= 0f)
			{
				return 1f;
			}
			if (maxMoveSpeed <= baseMoveSpeed)
			{
				return maxMoveSpeed / baseMoveSpeed;
			}

			return (moveSpeed - baseMoveSpeed) / (maxMoveSpeed - baseMoveSpeed) * (multiplierMax - 1.0f) + 1.0f;
		}

		/// <summary>
		/// Each level from 2 onward adds ceil(base * growth) * ceil(level / 10), found by recursing
		/// down to level 1. Example: base 10 and growth 0.15 give a step of 2, so level 3 is 14;
		/// levels 11 to 20 add 4 each.
		/// </summary>
		public static int GetStatValue(int baseValue, float growthMultiplier, int level)
		{
			if (level == 1)
			{
				return baseValue;
			}

			int growthOffset = Mathf.CeilToInt(((float)baseValue) * growthMultiplier) * Mathf.CeilToInt(((float)level) / 10f);
			int lastValue = GetStatValue(baseValue, growthMultiplier, level - 1);
			// Returns int.MaxValue when adding the offset would reach or pass it, so later levels
			// stay capped instead of wrapping.
			if ((int.MaxValue - growthOffset) <= lastValue)
			{
				return int.MaxValue;
			}
			return lastValue + growthOffset;
		}

		/// <summary>
		/// Uses the same per-level growth as GetStatValue but has no int.MaxValue cap.
		/// </summary>
		public static int GetEquipmentStatValue(int baseValue, float growthMultiplier, int level)
		{
			if (level == 1)
			{
				return baseValue;
			}

			int growthOffset = Mathf.CeilToInt(((float)baseValue) * growthMultiplier) * Mathf.CeilToInt(((float)level) / 10f);
			return Mathf.CeilToInt(GetEquipmentStatValue(baseValue, growthMultiplier, level - 1) + growthOffset);
		}

		/// <summary>
		/// An empty list leaves the base value unchanged.
		/// </summary>
		public static int GetPlayerMaxMana(int baseValue, List<SpellAttained> spellsAttained)
		{
			int maxManaIncrease = 0;

			foreach (var spellAttained in spellsAttained)
			{
				maxManaIncrease += spellAttained.data.maxManaIncrease;
			}

			return baseValue + maxManaIncrease;
		}

		/// <summary>
		/// Turns a percent bonus into a multiplier: 0 gives 1.0, 50 gives 1.5 and -30 gives 0.7.
		/// </summary>
		public static float GetDamageBuff(int buff)
		{
			return ((float)(buff + 100)) * 0.01f;
		}

		public static int GetSpellEffectValue(int value, int valuePerLevel, int level)
		{
			// First level uses base value; each level afterwards offsets that value
			return value + (valuePerLevel * (level - 1));
		}

		/// <summary>
		/// Halves the value, rounding up: 5 gives 3.
		/// </summary>
		public static int GetDefenseEffectiveValue(int value)
		{
			return Mathf.CeilToInt(((float)value) * 0.5f);
		}

		/// <summary>
		/// Resistance is subtracted from the attacker's buff, and shielding is a percent cut.
		/// Example: stat 20, buff 10, resistance 30 and shielding 25 give 20 * 0.8 * 0.75 = 12.
		/// Resistance of 100 or more gives 0; any other hit deals at least 1.
		/// </summary>
		public static int CalculateDamage(int sourceStat, int sourceBuff, int targetResistance, int targetShielding)
		{
			if (targetResistance >= 100)
			{
				return 0;
			}

			float buff = GetDamageBuff(sourceBuff - targetResistance);
			float mod = 1.0f - (((float)targetShielding) / 100f);

			return Mathf.Max(Mathf.CeilToInt(((float)sourceStat) * buff * mod), 1);
		}

		/// <summary>
		/// Example: (100 + 20) * 0.05 = 6; the result is never below 1.
		/// </summary>
		public static int CalculatePercentageDamage(int maxHealth, int maxDef, float percentage)
		{
			return Mathf.Max(Mathf.CeilToInt(((float)(maxHealth + maxDef)) * percentage), 1);
		}

		public static int CalculateManaCost(int baseCost, int discount)
		{
			// Apply discount
			int cost = baseCost - discount;
			// Ensure at least 0
			return Mathf.Max(0, cost);
		}

		/// <summary>
		/// Example: value 10, 2 per level, level 3 gives 14; magic 10 adds 2 for 16; a 25 healing
		/// buff gives ceil(16 * 1.25) = 20.
		/// </summary>
		public static int GetHealpawTickAmount(int value, int valuePerLevel, int level, int magicStat, int healingBuff)
		{
			float calc = GetSpellEffectValue(value, valuePerLevel, level);
			calc += (((float)magicStat) * 0.2f);
			return Mathf.CeilToInt(calc * (1.0f + (((float)healingBuff) / 100f)));
		}

		public static int GetSortingOrder(float y)
		{
			// Higher y gives a lower order, so sprites lower on screen draw in front. The cast
			// truncates: y 1.234 gives -123.
			return (int)(y * -100.0f);
		}

		/// <summary>
		/// Every renderer gets the same order from position.y; offset shifts them all together.
		/// </summary>
		public static void SortRenderers(SpriteRenderer[] renderers, Vector3 position, int offset = 0)
		{
			int count = renderers.Length;
			for (int i = 0; i < count; ++i)
			{
				renderers[i].sortingOrder = Formula.GetSortingOrder(position.y) + offset;
			}
		}

		/// <summary>
		/// Example: level 4, multiplier 1.5 and base 10 give floor(8 * 10) = 80.
		/// </summary>
		public static int GetExpDropAmount(int currentLevel, int baseDropAmount, float multiplier)
        {
			return Mathf.FloorToInt(Mathf.Pow(currentLevel, multiplier) * baseDropAmount);
        }

		public static int GetGoldDropAmount(int currentLevel, int baseDropAmount)
        {
			// Steps every 10 levels: levels 1 to 10 pay 1x base and levels 11 to 20 pay 2x.
			return Mathf.CeilToInt(((float)currentLevel) / 10f) * baseDropAmount;
        }

		/// <summary>
		/// Sums the cost of each level step by recursing once per level. Each step costs base +
		/// level * (base / 2), and that division is integer division before the float cast.
		/// Example: base 10 from level 2 over 2 levels costs (10 + 10) + (10 + 15) = 45.
		/// </summary>
		public static int GetEquipmentUpgradeCost(int currentLevel, int baseUpgradeCost, int levelsToUpgrade)
        {
			if(levelsToUpgrade < 1f)
            {
				return 0;
            }

			return baseUpgradeCost + (currentLevel * Mathf.FloorToInt((float)(baseUpgradeCost / 2))) + GetEquipmentUpgradeCost(currentLevel + 1, baseUpgradeCost, levelsToUpgrade - 1);
        }

		/// <summary>
		/// Level 1 costs base; each later level costs base * (level - 1) * 3. Example: base 10 from
		/// level 1 over 3 levels costs 10 + 30 + 60 = 100.
		/// </summary>
		public static int GetSpellUpgradeCost(int currentLevel, int baseUpgradeCost, int levelsToUpgrade)
        {
			if(levelsToUpgrade < 1f)
            {
				return 0;
            }

			return (currentLevel == 1 ? baseUpgradeCost : Mathf.FloorToInt((float)(baseUpgradeCost * (currentLevel - 1) * 3))) + GetSpellUpgradeCost(currentLevel + 1, baseUpgradeCost, levelsToUpgrade - 1);
        }

		/// <summary>
		/// Linear interpolation that is not clamped: factor 0 gives src and factor 1 gives dst.
		/// </summary>
		public static float Blend(float src, float dst, float blendFactor)
		{
			return (src * (1.0f - blendFactor)) + (dst * blendFactor);
		}

		public static Vector3 Blend(Vector3 src, Vector3 dst, float blendFactor)
		{
			return (src * (1.0f - blendFactor)) + (dst * blendFactor);
		}

		public static Vector3 ExponentialBlend(Vector3 src, Vector3 dst, float blendFactor)
        {
			// The fraction comes from the fixed timestep: 0.02 gives about 0.088 per step.
			float blend = 1f - Mathf.Pow(0.01f, Time.fixedDeltaTime);
			return Blend(src, dst, blend);
        }

		public static float FloatWithRange(float value, float range)
        {
			return value + UnityEngine.Random.Range(0f, range);
        }

		/// <summary>
		/// UnityEngine.Random's integer Range excludes its maximum, so (5, 3) yields 5 to 7. The
		/// float overload above includes range.
		/// </summary>
		public static int IntWithRange(int value, int range)
        {
			return value + UnityEngine.Random.Range(0, range);
        }
		
		public static int NewGamePlusLevelAddition(int newGamePlusLevel)
		{
			// Adds 50 per plus level, capped at 900 from level 18 onward.
			return Mathf.Min(newGamePlusLevel * 50, 900);
		}

		public static int NewGamePlusQuestCompleteExpReward(int questLevel)
		{
			return Mathf.FloorToInt(Mathf.Pow(questLevel, 1.5f) * 50f);
		}

		public static int NewGamePlusQuestCompleteGoldReward(int questLevel)
		{
			return questLevel * 15;
		}

		public static int NewGamePlusChestReward(int itemLevel, int newGamePlusLevel)
		{
			// Adds a fifth of the level addition: plus level 2 gives 100 / 5 = 20.
			return itemLevel + (NewGamePlusLevelAddition(newGamePlusLevel) / 5);
		}

		public static int NewGamePlusQuestItemReward(int itemLevel, int newGamePlusLevel)
        {
			return itemLevel + (NewGamePlusLevelAddition(newGamePlusLevel) / 5);
        }

		public static int NewGamePlusChestExpDropAmount(int baseAmount, int newGamePlusLevel)
		{
			// Plus level 1 adds 50 * 100 = 5000 experience; the gold version adds 500.
			return baseAmount + (NewGamePlusLevelAddition(newGamePlusLevel) * 100);
		}

		public static int NewGamePlusChestGoldDropAmount(int baseAmount, int newGamePlusLevel)
		{
			return baseAmount + (NewGamePlusLevelAddition(newGamePlusLevel) * 10);
		}

		public static int MewGamePlusCompletionReward(int itemLevel, int plusLevel)
        {
			return itemLevel + MewGamePlusLevelAddition(plusLevel);
        }

		public static int MewGamePlusLevelAddition(int plusLevel)
        {
			// Adds 10 per plus level, capped at 900 from level 90.
			return Mathf.Min(plusLevel * 10, 900);
        }
	}
}

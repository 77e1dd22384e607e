/*
 * Applies and removes the effects of equipment on a game entity, and keeps equipment records in
 * game state and saved games. Equip adds flat stat modifiers and an optional passive modifier,
 * storing each returned modifier and its stat on the EquippedItem. UnEquip reads exactly those
 * back to remove them, so the two must be called as a pair on the same EquippedItem. Both keep
 * current health and mana, clamped to the new maxima, and both set weapon data, ranges and
 * animator controller from the shared game config. Level merging, saved-game lists and model
 * reskinning are separate helpers.
 */
using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using UnityEngine;

namespace CatQuest.Utilities
{
    public class EquipmentHelper
    {
        /// <summary>
        /// Precondition: equippedItem.modifiers must be empty, because Dictionary.Add throws on a
        /// stat key that is already present. A slot must therefore be unequipped before it is
        /// equipped again.
        /// </summary>
        public static void Equip(GameEntity target, EquippedItem equippedItem, Equipment equipment)
        {
            ConfigContext    configContext = Contexts.sharedInstance.config;
            StatsComponent   targetStats   = target.stats;

            // replace and restore health and mana after increasing/decreasing max health and mana
            int health = target.health.value;
            int mana = target.mana.value;

            int defence = equipment.defence;
            int healthBuff = equipment.health;
            int damage = equipment.attack;
            int magicBuff = equipment.magic;
            PassiveType passiveType = equipment.itemData.passiveAbility.type;

            // Picks the stat the passive targets; both outputs stay null for None and
            // IncreaseMagicBuff, so neither adds a passive modifier below.
            GetPassiveStat(target, passiveType, out equippedItem.passiveIntStat, out equippedItem.passiveFloatStat);

            // apply modifiers
            switch (passiveType)
            {
                case PassiveType.ReduceMana:
                    // Divides by 100 and negates, so an intValue of 20 adds a modifier of -0.2 to
                    // the mana stat.
                    equippedItem.passiveModifier = equippedItem.passiveIntStat.AddModifier(-equipment.itemData.passiveAbility.intValue / 100f);
                    break;
                case PassiveType.IncreaseRollDistance:
                    // Roll distance is the only float stat; an intValue of 15 adds 0.15.
                    equippedItem.passiveModifier = equippedItem.passiveFloatStat.AddModifier(equipment.itemData.passiveAbility.intValue / 100f);
                    break;
                case PassiveType.ReduceHP:
                    // Unlike ReduceMana, this subtracts the raw value from healthBuff, so an
                    // intValue of 20 adds -20.
                    equippedItem.passiveModifier = equippedItem.passiveIntStat.AddModifier(-equipment.itemData.passiveAbility.intValue);
                    break;
                case PassiveType.IncreaseMagicBuff:
                case PassiveType.None:
                    break;
                case PassiveType.IncreaseMana:
                case PassiveType.IncreaseHP:
                default:
                    // Any type without its own case also lands here, so that type must be one
                    // GetPassiveStat maps to an IntStat; otherwise passiveIntStat is null at this
                    // point.
                    equippedItem.passiveModifier = equippedItem.passiveIntStat.AddModifier(equipment.itemData.passiveAbility.intValue);
                    break;
            }

            // The stat is the dictionary key and the returned modifier is its value, which is the
            // pairing UnEquip iterates to undo them.
            equippedItem.modifiers.Add(targetStats.defence, targetStats.defence.AddModifier(defence));
            equippedItem.modifiers.Add(targetStats.health, targetStats.health.AddModifier(healthBuff));
            equippedItem.modifiers.Add(targetStats.attack, targetStats.attack.AddModifier(damage));
            equippedItem.modifiers.Add(targetStats.magic, targetStats.magic.AddModifier(magicBuff));

            var itemData = equipment.itemData;
            // The ranged HP penalty is set for any ranged item, and before the health clamp, so
            // GetMaxHealth reads the entity with that component already replaced.
            if (itemData.weaponType == WeaponType.Ranged)
                target.ReplaceRangedWeaponHPReduction(configContext.gameConfig.value.weaponSettings.rangedWeaponHealthPenalty);

            // For example, current health of 50 with a new maximum of 40 becomes 40, and a value
            // of 0 is raised to 1. Mana is clamped the same way against the mana stat's Value.
            target.ReplaceHealth(Mathf.Clamp(health, 1, Utils.GetMaxHealth(target)));
            target.ReplaceMana(Mathf.Clamp(mana, 1, targetStats.mana.Value));

            equippedItem.equipment = equipment;

            if (equipment.itemData.partType == EquipmentPartType.Weapon)
            {
                // Changes for weapons only: the elemental type follows the item, and a ranged
                // weapon takes its attack range from the item while charge range stays as it was.
                target.stats.elementalType = equipment.itemData.elementalType;
                Animator animator = target.unitViewController.value.GetAnimator();

                if (equipment.itemData.weaponType == WeaponType.Ranged)
                {
                    // swap animations
                    ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.rangedAnimatorController);

                    // swap weapon
                    target.weapon.value = configContext.gameConfig.value.equipmentAnimation.rangedData;

                    // update attack range
                    target.attackRange.value = equipment.itemData.attackRange;
                }
                else
                {
                    // swap weapon
                    target.weapon.value = configContext.gameConfig.value.equipmentAnimation.meleeData;

                    // update attack and charge range based on long or normal weapon
                    if (equipment.itemData.isLongWeapon)
                    {
                        target.attackRange.value = configContext.gameConfig.value.longWeaponAttackRange;
                        target.chargeRange.value = configContext.gameConfig.value.longWeaponChargeRange;

                        // swap animations
                        ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.longWeaponMeleeAnimatorController);
                    }
                    else
                    {
                        target.attackRange.value = configContext.gameConfig.value.normalWeaponAttackRange;
                        target.chargeRange.value = configContext.gameConfig.value.normalWeaponChargeRange;

                        // swap animations
                        ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.meleeAnimatorController);
                    }
                }
            }
        }

        /// <summary>
        /// Requires equippedItem.equipment to be set, since its item data drives the weapon reset.
        /// The order is: remove modifiers, reset weapon state, clamp health and mana, then clear
        /// the slot.
        /// </summary>
        public static void UnEquip(GameEntity target, EquippedItem equippedItem)
        {
            ConfigContext  configContext  = Contexts.sharedInstance.config;
            StatsComponent targetStats    = target.stats;

            // replace and restore health and mana after increasing/decreasing max health and mana
            int health = target.health.value;
            int mana   = target.mana.value;

            // remove modifiers
            foreach (var kvp in equippedItem.modifiers)
                kvp.Key.RemoveModifier(kvp.Value);

            // GetPassiveStat sets at most one of the two passive stats, so only that one holds the
            // passive modifier; when neither is set, Equip added no passive.
            if (equippedItem.passiveIntStat != null)
            {
                equippedItem.passiveIntStat.RemoveModifier(equippedItem.passiveModifier);
                equippedItem.passiveIntStat = null;
            }
            else if (equippedItem.passiveFloatStat != null)
            {
                equippedItem.passiveFloatStat.RemoveModifier(equippedItem.passiveModifier);
                equippedItem.passiveFloatStat = null;
            }

            equippedItem.passiveModifier = null;

            // Weapon state returns to the config's normal melee defaults and the Physical element,
            // whatever the removed weapon was.
            if (equippedItem.equipment.itemData.partType == EquipmentPartType.Weapon)
            {
                target.stats.elementalType = ElementalType.Physical;
                ChangeAnimatorController(target.unitViewController.value.GetAnimator(), configContext.gameConfig.value.equipmentAnimation.meleeAnimatorController);
                target.weapon.value = configContext.gameConfig.value.equipmentAnimation.meleeData;
                target.attackRange.value = configContext.gameConfig.value.normalWeaponAttackRange;
                target.chargeRange.value = configContext.gameConfig.value.normalWeaponChargeRange;

                if (equippedItem.equipment.itemData.weaponType == WeaponType.Ranged)
                    target.RemoveRangedWeaponHPReduction();
            }

            // Runs after the modifiers are gone, so health above the lowered maximum is cut down
            // to it, and neither value drops below 1.
            target.ReplaceHealth(Mathf.Clamp(health, 1, Utils.GetMaxHealth(target)));
            target.ReplaceMana(Mathf.Clamp(mana, 1, targetStats.mana.Value));

            // update equippedItem settings
            equippedItem.modifiers.Clear();
            equippedItem.equipment = null;
        }

        /// <summary>
        /// Maps a passive type to the single stat it changes: IncreaseRollDistance maps to a
        /// FloatStat, and each other listed type to an IntStat. Both outputs start null, so
        /// IncreaseMagicBuff and any unlisted type yield no stat.
        /// </summary>
        private static void GetPassiveStat(GameEntity target, PassiveType type, out IntStat intStat, out FloatStat floatStat)
        {
            intStat = null;
            floatStat = null;

            switch (type)
            {
                case PassiveType.FireElementResist:
                    intStat = target.stats.fireElementResistance;
                    break;
                case PassiveType.IceElementResist:
                    intStat = target.stats.iceElementResistance;
                    break;
                case PassiveType.LightningElementResist:
                    intStat = target.stats.lightningElementResistance;
                    break;
                case PassiveType.ArcaneElementResist:
                    intStat = target.stats.arcaneElementResistance;
                    break;
                case PassiveType.PhysicalElementResist:
                    intStat = target.stats.physicalElementResistance;
                    break;
                case PassiveType.FireElementBuff:
                    intStat = target.stats.fireElementBuff;
                    break;
                case PassiveType.IceElementBuff:
                    intStat = target.stats.iceElementBuff;
                    break;
                case PassiveType.LightningElementBuff:
                    intStat = target.stats.lightningElementBuff;
                    break;
                case PassiveType.ArcaneElementBuff:
                    intStat = target.stats.arcaneElementBuff;
                    break;
                case PassiveType.PhysicalElementBuff:
                    intStat = target.stats.physicalElementBuff;
                    break;
                case PassiveType.HealpawBuff:
                    intStat = target.passiveStats.healpawBuff;
                    break;
                case PassiveType.CritChanceBuff:
                    intStat = target.passiveStats.critChance;
                    break;
                // The reduce and increase variants share one stat (mana here, healthBuff for HP);
                // Equip decides the sign.
                case PassiveType.ReduceMana:
                    intStat = target.stats.mana;
                    break;
                case PassiveType.IncreaseMana:
                    intStat = target.stats.mana;
                    break;
                case PassiveType.IncreaseRollDistance:
                    floatStat = target.stats.rollDistance;
                    break;
                case PassiveType.IncreaseManaRegen:
                    intStat = target.passiveStats.manaRegen;
                    break;
                case PassiveType.LifeSteal:
                    intStat = target.passiveStats.lifeSteal;
                    break;
                case PassiveType.IncreaseExpCollected:
                    intStat = target.passiveStats.expIncrease;
                    break;
                case PassiveType.IncreaseGoldCollected:
                    intStat = target.passiveStats.goldIncrease;
                    break;
                case PassiveType.GoldSteal:
                    intStat = target.passiveStats.goldSteal;
                    break;
                case PassiveType.SmashOnStrikeChance:
                    intStat = target.passiveStats.smashStrikeChance;
                    break;
                case PassiveType.IncreaseAttackSpeed:
                    intStat = target.stats.increasedAttackSpeed;
                    break;
                case PassiveType.ReduceSpellCost:
                    intStat = target.passiveStats.spellCostReduction;
                    break;
                case PassiveType.RoyalBuff:
                    intStat = target.stats.royalElementBuff;
                    break;
                case PassiveType.RoyalResist:
                    intStat = target.stats.royalElementResistance;
                    break;
                case PassiveType.AttackStatBuff:
                    intStat = target.stats.attackBuff;
                    break;
                case PassiveType.MagicStatBuff:
                    intStat = target.stats.magicBuff;
                    break;
                case PassiveType.DefenceStatBuff:
                    intStat = target.stats.defenceBuff;
                    break;
                case PassiveType.ReduceHP:
                case PassiveType.IncreaseHP:
                    intStat = target.stats.healthBuff;
                    break;
                case PassiveType.IncreaseMagicBuff:
                    break;
            }
        }

        /// <summary>
        /// Linear search of the game state's equipment list, comparing item data with ==; returns
        /// the first match, or null if there is none.
        /// </summary>
        public static Equipment FindEquipmentByData(EquipmentItemData data)
        {
            var el = Contexts.sharedInstance.gameState.equipmentList.value;

            foreach (var e in el)
                if (e.itemData == data)
                    return e;

            return null;
        }

        /// <summary>
        /// Layer 0's current state path and normalized time are read before the swap and replayed
        /// on the new controller. Update(0) then evaluates that pose at once without advancing
        /// time, so the animation continues from the same point instead of restarting.
        /// </summary>
        public static void ChangeAnimatorController(Animator animator, RuntimeAnimatorController animatorController)
        {
            var normalizedTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            var pathHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
            animator.runtimeAnimatorController = animatorController;
            animator.Play(pathHash, 0, normalizedTime);
            animator.Update(0);
        }

        /// <summary>
        /// Reapplies helmet, armor and weapon skins for the cat and the dog from their equipped
        /// slots, indexed by EquipmentPartType. An empty slot passes null skin data along with the
        /// naked skin, and the long-weapon flag is false when no weapon is equipped. Both player
        /// entities must exist.
        /// </summary>
        public static void ReSkin()
        {
            var config = Contexts.sharedInstance.config;
            var game = Contexts.sharedInstance.game;
            var catEntity = game.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
            var dogEntity = game.GetEntityWithPlayerCharacter(PlayerCharacter.Dog);

            var gameState = Contexts.sharedInstance.gameState;
            var catEquippedItems = gameState.equippedItems.cat;
            var dogEquippedItems = gameState.equippedItems.dog;

            var s = catEquippedItems;

            // cat
            {
                var model = catEntity.unitViewController.value.model.skin as UnitSkin_Humanoid;
                var skinData = config.gameConfig.value.spellEquipTester.catNakedSkin;
                // A missing cat naked skin returns before the dog block, so neither character is
                // reskinned.
                if (skinData == null)
                    return;

                SkinUtils.SetHelmetSkin(s[(int) EquipmentPartType.Head].equipment?.itemData.skinData, skinData, model);
                SkinUtils.SetArmorSkin(s[(int) EquipmentPartType.Body].equipment?.itemData.skinData, skinData, model);
                var weapon = s[(int) EquipmentPartType.Weapon].equipment;
                SkinUtils.SetWeaponSkin(weapon?.itemData.skinData, skinData, model, weapon != null ? weapon.itemData.isLongWeapon : false);
            }

            s = dogEquippedItems;

            // dog
            {
                var model = dogEntity.unitViewController.value.model.skin as UnitSkin_Humanoid;
                var skinData = config.gameConfig.value.spellEquipTester.dogNakedSkin;

                SkinUtils.SetHelmetSkin(s[(int) EquipmentPartType.Head].equipment?.itemData.skinData, skinData, model);
                SkinUtils.SetArmorSkin(s[(int) EquipmentPartType.Body].equipment?.itemData.skinData, skinData, model);
                var weapon = s[(int) EquipmentPartType.Weapon].equipment;
                SkinUtils.SetWeaponSkin(weapon?.itemData.skinData, skinData, model, weapon != null ? weapon.itemData.isLongWeapon : false);
            }
        }

        /// <summary>
        /// Merges a new level into the existing one: the higher level plus half the lower, rounded
        /// up, capped at 999, with the old level kept in prevLevel. For example, levels 10 and 7
        /// give 10 + ceil(3.5) = 14, and 5 and 5 give 5 + 3 = 8.
        /// </summary>
        public static void AppendEquipmentLevel(Equipment equipment, int newLevel)
        {
            equipment.prevLevel = equipment.level;

            int low         = newLevel        < equipment.prevLevel ? newLevel : equipment.prevLevel;
            int high        = newLevel        > equipment.prevLevel ? newLevel : equipment.prevLevel;
            int halfOfLower = Mathf.CeilToInt(low / 2f);

            equipment.level = Mathf.Min(high + halfOfLower, 999);
        }
        
        /// <summary>
        /// Records the item in the main obtained list and, when isNewGamePlus is set, also in the
        /// newGamePlusInfo list, merging levels in each.
        /// </summary>
        public static void AddEquipmentToSavedGame(SavedGame savedGame, EquipmentItemData item, int level)
        {
            AddEquipmentToList(item, level, savedGame.equipmentObtained);

            if (savedGame.isNewGamePlus)
                AddEquipmentToList(item, level, savedGame.newGamePlusInfo.equipmentObtained);
        }
        
        /// <summary>
        /// Only the first entry with the same item data is merged; if there is none, a new
        /// Equipment is appended at the given level.
        /// </summary>
        public static void AddEquipmentToList(EquipmentItemData item, int level, List<Equipment> equipmentList)
        {
            bool equipmentFound = false;
            
            foreach (var equipment in equipmentList)
            {
                if (equipment.itemData == item)
                {
                    AppendEquipmentLevel(equipment, level);
                    equipmentFound = true;
                    break;
                }
            }

            if (!equipmentFound)
                equipmentList.Add(new Equipment(item, level));
        }
    }
}

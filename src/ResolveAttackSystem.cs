/*
 * Resolves melee and dash attack hits, but not projectile hits, into damage entities and side
 * effects. For each hit it records the hit-sound category and rumbles a player attacker's
 * controller. Hits on targets flagged CannotTakeDamage are then discarded. Otherwise damage comes
 * from the attacker's stats, weapon and dash multipliers and the target's resistance and
 * shielding; it is scaled for critical hits and emitted at the hit's position. Player attackers
 * may also heal through life steal, drop gold through gold steal, and trigger a dark smash spell.
 * Hit sounds are gathered over the whole batch and played after the loop.
 */
using Entitas;
using UnityEngine;
using CatQuest.Data;
using CatQuest;

public sealed class ResolveAttackSystem : IExecuteSystem {
	readonly ConfigContext configContext;
	readonly CombatContext combatContext;
	/// <summary>
	/// Config captured at construction; CalculateDamage uses it, while Execute reads the config
	/// context directly.
	/// </summary>
	private GameConfigData gameConfig;
	readonly AudioContext audioContext;
	private IGroup<CombatEntity> entities;
	/// <summary>
	/// Sound flags reset at the start of Execute and set by UpdateSoundToPlay, so each hit sound
	/// plays at most once per Execute however many hits land.
	/// </summary>
	private bool playNormalHit;
	private bool playStrongHit;
	private bool playWeakHit;
	private bool playShieldedHit;
	private ElementalType playElementalHit;

	public ResolveAttackSystem(Contexts contexts) {
		configContext = contexts.config;
		combatContext = contexts.combat;
		audioContext = contexts.audio;
		gameConfig = configContext.gameConfig.value;
		entities = combatContext.GetGroup(CombatMatcher
			.AllOf(CombatMatcher.Source, CombatMatcher.Target)
			.AnyOf(CombatMatcher.AttackHit, CombatMatcher.DashAttackHit)
			.NoneOf(CombatMatcher.ProjectileHit));
	}

	public void Execute() {
		ResetHitSFXRequirements();

		foreach (var e in entities) {
			var source = e.source.value;
			var target = e.target.value;

			DamageType damageType = e.damageType.value;
			// The sound is chosen before the CannotTakeDamage check, so hits on such targets still
			// make a sound and rumble.
			UpdateSoundToPlay(damageType, e.isCriticalHit, e.elementalType.value);

			if (e.hasSource) {
				var attacker = e.source.value;
				if (attacker.isPlayerControlled) {
					VibrationController.Instance.LightRumble(attacker.playerId.value);
				}
			}

			if (Utils.HasUnitFlag(target.unitFlags.value, UnitFlags.CannotTakeDamage)) {
				e.isDestroyed = true;
				continue;
			}

			int damage = CalculateDamage(source, target, e.isDashAttackHit);
			
			if(e.isCriticalHit) {
				// Critical scaling rounds down after the damage formula; for example, 15 damage
				// with a 1.5 multiplier becomes 22.
				damage = Mathf.FloorToInt(damage * configContext.gameConfig.value.criticalDamageMultiplier);
			}
			
			// Only a positive amount records the attacker's element as the target's elemental hit.
			if(damage > 0) {
				target.ReplaceElementalHit(source.stats.elementalType);
			}
			
			var dmgEntity = combatContext.CreateDamage(source, target, damage, damageType, e.elementalType.value);
			dmgEntity.ReplacePosition(e.position.value);
			dmgEntity.isCriticalHit = e.isCriticalHit;
			
			
			// Life steal
			if(source.isPlayerControlled && source.passiveStats.lifeSteal.Value > 0) {
				// Life steal is a percentage of final damage with a floor of 1. For example, 22
				// damage at 10 gives 2.2, truncated to a heal of 2, while 3 damage at 10 gives
				// 0.3, raised to 1.
				float addHealth = damage * (source.passiveStats.lifeSteal.Value / 100f);
				addHealth = Mathf.Max(1, addHealth);
				combatContext.CreateHeal(source, (int)addHealth);
			}

			// Gold steal drops its value as a pickup at the hit position, with a pickup sound, on
			// every hit that gets past the CannotTakeDamage check, including hits that deal 0.
			if(source.isPlayerControlled && source.passiveStats.goldSteal.Value > 0) {
				Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.goldPickUp);
				Contexts.sharedInstance.game.GoldDropPickup(source.passiveStats.goldSteal.Value, e.position.value);
			}

			if (source.isPlayerControlled && source.hasPassiveStats && source.passiveStats.smashStrikeChance.Value > 0 && Random.value < source.passiveStats.smashStrikeChance.Value / 100f
			    && e.hasPosition)
			{
				Contexts.sharedInstance.combat.StartSpellCommand(source, Contexts.sharedInstance.config.gameConfig.value.spellDataReferences.darkSmash, 1, e.position.value);
			}


			e.isDestroyed = true;
		}
		
		PlayHitSFX();
	}

	/// <summary>
	/// Starts from the attacker's attack stat. For a player, a long weapon scales it by
	/// longWeaponDamageMultiplier, and a dash hit scales it by the dash multiplier of the matching
	/// weapon class; each step rounds up. attackBuff then applies as a percentage, so 10 attack
	/// with a 25 buff gives ceil(12.5) = 13. Formula.CalculateDamage finally combines that with the
	/// elemental buff, the target's resistance and its shielding.
	/// </summary>
	private int CalculateDamage(GameEntity source, GameEntity target, bool isDashAttackHit) {
		int damage = source.stats.attack.Value;
		ElementalType attackElementalType = source.stats.elementalType;
		int damageBuff = Utils.GetElementalBuff(source.stats, attackElementalType);
		int elementalResist = Utils.GetElementalResistance(target.stats, attackElementalType);

		if(source.isPlayerControlled) {
			var weaponEquip = ScriptingUtils.GetEquippedItemOnCharacter(source.playerCharacter.value, EquipmentPartType.Weapon);
			var isLongWeapon = (weaponEquip.equipment != null && weaponEquip.equipment.itemData.isLongWeapon);
			if(isLongWeapon) {
				damage = Mathf.CeilToInt(damage * gameConfig.weaponSettings.longWeaponDamageMultiplier);
			}
			
			if(isDashAttackHit) {
				var dashMult = isLongWeapon ? gameConfig.weaponSettings.longWeapon.dashDamageMultiplier : gameConfig.weaponSettings.normalWeapon.dashDamageMultiplier;
				damage = Mathf.CeilToInt(damage * dashMult); 
			}
		}

		damage = Mathf.CeilToInt(damage * (1f + source.stats.attackBuff.Value / 100f));

		return Formula.CalculateDamage(damage, damageBuff, elementalResist, target.stats.shielding.Value);
	}

	/// <summary>
	/// Prioritize which hit sound effect to play
	/// </summary>
	private void ResetHitSFXRequirements() {
		// Physical means no elemental sound, because PlayHitSFX has no case for it.
		playNormalHit = playStrongHit = playWeakHit = playShieldedHit = false;
		playElementalHit = ElementalType.Physical;
	}

	/// <summary>
	/// Strong and neutral hits set the element sound, and the last such hit in the batch wins; weak
	/// and shielded hits leave it alone. A neutral critical counts as strong.
	/// </summary>
	private void UpdateSoundToPlay(DamageType damageType, bool isCriticalHit, ElementalType elementalType) {
		switch (damageType) {
			case DamageType.Strong:
				playStrongHit = true;
				playElementalHit = elementalType;
				break;
			case DamageType.Weak:
				playWeakHit = true;
				break;
			case DamageType.Shielded:
				playShieldedHit = true;
				break;
			case DamageType.Neutral:
				if (isCriticalHit) {
					playStrongHit = true;
				} else {
					playNormalHit = true;
				}
				
				playElementalHit = elementalType;
				break;
		}
	}

	/// <summary>
	/// Each flagged category plays once, so a batch with both strong and weak hits plays both
	/// sounds plus at most one element sound.
	/// </summary>
	private void PlayHitSFX() {
		if (playNormalHit) {
			audioContext.CreateSFX(configContext.gameConfig.value.monsterHit);
		}

		if (playStrongHit) {
			audioContext.CreateSFX(configContext.gameConfig.value.strongMonsterHit);
		}

		if (playWeakHit) {
			audioContext.CreateSFX(configContext.gameConfig.value.weakMonsterHit);
		}

		if (playShieldedHit) {
			audioContext.CreateSFX(configContext.gameConfig.value.shieldedHit);
		}

		switch (playElementalHit) {
			case ElementalType.Arcane:
				audioContext.CreateSFX(configContext.gameConfig.value.sounds.arcaneElementalHit);
				break;
			case ElementalType.Fire:
				audioContext.CreateSFX(configContext.gameConfig.value.sounds.fireElementalHit);
				break;
			case ElementalType.Ice:
				audioContext.CreateSFX(configContext.gameConfig.value.sounds.iceElementalHit);
				break;
			case ElementalType.Lightning:
				audioContext.CreateSFX(configContext.gameConfig.value.sounds.lightningElementalHit);
				break;
			case ElementalType.Royal:
				audioContext.CreateSFX(configContext.gameConfig.value.sounds.royalElementalHit);
				break;
		}
	}
}

/*
 * Resolves projectile hits into damage entities and gathers hit sounds for each batch. While any
 * pause flag is set, hits are destroyed without effect. Percentage-damage projectiles take a
 * neutral damage type and deal a share of the target's max health, with max defence passed in;
 * monster health is raised by the co-op modifier in two-player mode. Other projectiles use their
 * own damage, buff and element against the target's resistance and shielding. Player-fired
 * projectiles also regenerate mana, roll passive crits and royal or dark smashes, and apply the
 * ranged dash multiplier. Targets flagged CannotTakeDamage take nothing but still make a hit
 * sound.
 */
using UnityEngine;
using Entitas;
using CatQuest;

public sealed class ResolveProjectileHitSystem : IExecuteSystem {
    ConfigContext configContext;
	CombatContext combatContext;
	AudioContext audioContext;
	GameContext gameContext;
	GameStateContext stateContext;
	IGroup<CombatEntity> entities;
	private bool playNormalHit;
	private bool playStrongHit;
	private bool playWeakHit;
	private bool playShieldedHit;
	private ElementalType playElementalHit;
	/// <summary>
	/// Read once from config; every player projectile hit on a damageable target grants this amount
	/// plus the attacker's passive mana regen.
	/// </summary>
	private int manaRegenPerSwing;

	public ResolveProjectileHitSystem(Contexts contexts) {
		configContext = contexts.config;
		combatContext = contexts.combat;
		audioContext = contexts.audio;
		gameContext = contexts.game;
		stateContext = contexts.gameState;
		manaRegenPerSwing = contexts.config.gameConfig.value.manaRegenPerSwing;
		entities = combatContext.GetGroup(CombatMatcher
			.AllOf(CombatMatcher.Target, CombatMatcher.ProjectileHit));
	}

	public void Execute() {

	    ResetHitSFXRequirements();
		
		foreach (var e in entities) {
			// Delete without processing if we are transitioning
			if (stateContext.pause.flags != PauseFlags.None) { 
				e.isDestroyed = true;
				continue;
			}

			int damage = 0;
			
			// Percentage damage is always Neutral, so elemental weakness never changes its damage
			// type.
			DamageType damageType = (e.projectileStats.usePercentageDamage)
				? DamageType.Neutral
				: Utils.GetDamageType(e.projectileStats.elementalType, e.target.value);
			
			
			if (!Utils.HasUnitFlag(e.target.value.unitFlags.value, UnitFlags.CannotTakeDamage)) {
				// A target flagged CannotGetHitByTurret falls through to the normal stat formula
				// even for a percentage projectile.
				if (e.projectileStats.usePercentageDamage && !Utils.HasUnitFlag(e.target.value.unitFlags.value, UnitFlags.CannotGetHitByTurret)) {
					var maxHealth = Utils.GetMaxHealth(e.target.value);
					if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && e.target.value.isMonster) {
						// Monster max health is scaled before the percentage is taken and rounded
						// up; for example, 100 health with a 1.5 modifier counts as 150.
						maxHealth = Mathf.CeilToInt(maxHealth * Contexts.sharedInstance.config.gameConfig.value.coopHealthModifier);
					}
					
					damage = Formula.CalculatePercentageDamage(
						maxHealth,
						Utils.GetMaxDefence(e.target.value),
						(e.target.value.isPlayerControlled) ? e.projectileStats.percentageDamageToPlayer : e.projectileStats.percentageDamageToEnemy);
				
				} else {
					int elementalResist = Utils.GetElementalResistance(e.target.value.stats, e.projectileStats.elementalType);
					damage = Formula.CalculateDamage(e.projectileStats.damage, e.projectileStats.damageBuff, elementalResist, e.target.value.stats.shielding.Value);
				}
				
				// Percentage hits never record an elemental hit on the target, even when they deal
				// damage.
				if(damage > 0 && !e.projectileStats.usePercentageDamage) {
					e.target.value.ReplaceElementalHit(e.projectileStats.elementalType);
				}
				
				bool isCritical = false;
				if (e.hasSource) {
					var attacker = e.source.value;
					var target = e.target.value;

					if (attacker.isPlayerControlled) {
						int passiveRegen = e.source.value.passiveStats.manaRegen.Value;
						combatContext.CreateManaRegenEntity(e.source.value, manaRegenPerSwing + passiveRegen);
						
						// Only passive critChance counts here, with no combo-swing bonus; for
						// example, 15 gives a 0.15 chance.
						float strongChance = attacker.hasPassiveStats ? attacker.passiveStats.critChance.Value / 100f : 0f;
						bool criticalSmash = Random.value < strongChance;

						// With RoyalSmash unlocked, either the critical roll or a separate
						// royalSmashHitChance roll starts one smash spell at the target's
						// position.
						if (Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash)) {
							bool royalSmash = Random.value < configContext.gameConfig.value.royalArtsSettings.royalSmashHitChance;
							if (criticalSmash || royalSmash) {
								Contexts.sharedInstance.combat.StartSpellCommand(attacker, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash, 1, target.position.value);
							}
						}
						
						if (criticalSmash) {
							// The critical multiplier and then the dash multiplier each round
							// down. For example, 20 damage with 1.5 and then 1.2 gives 30, then
							// 36.
							damage = Mathf.FloorToInt(damage * Contexts.sharedInstance.config.gameConfig.value.criticalDamageMultiplier);
							isCritical = true;
						}
							
						if(e.isDashAttackHit) {
							damage = Mathf.FloorToInt(damage * Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedWeapon.dashDamageMultiplier);
						}
						
						if (attacker.hasPassiveStats && attacker.passiveStats.smashStrikeChance.Value > 0 && Random.value < attacker.passiveStats.smashStrikeChance.Value / 100f
							&& e.hasPosition
							)
						{
							Contexts.sharedInstance.combat.StartSpellCommand(attacker, Contexts.sharedInstance.config.gameConfig.value.spellDataReferences.darkSmash, 1, e.position.value);
						}
					}
				}
				
				// No source is passed to CreateDamage here, unlike the melee resolver's call.
				var damageEntity = combatContext.CreateDamage(e.target.value, damage, damageType, e.projectileStats.elementalType);
				damageEntity.isCriticalHit = isCritical;
				
			}
			
			// The sound and rumble below come after the destroy flag is set, so they also happen
			// for targets that cannot take damage.
			e.isDestroyed = true;

			UpdateSoundToPlay(damageType, e.projectileStats.elementalType);

			if (e.hasSource) {
				var attacker = e.source.value;
				if (attacker.isPlayerControlled) {
					VibrationController.Instance.LightRumble(attacker.playerId.value);
				}
			}
		}
		
		PlayHitSFX();
	}

	// -------------------------HIT SFX -------------------------------


	/// <summary>
	/// Prioritize which hit sound effect to play
	/// </summary>
	private void ResetHitSFXRequirements()
	{
		playNormalHit = playStrongHit = playWeakHit = playShieldedHit = false;
		playElementalHit = ElementalType.Physical;
	}

	/// <summary>
	/// Neutral hits always play the normal sound, because this method is never given the critical
	/// flag and so a critical is never promoted to strong.
	/// </summary>
	private void UpdateSoundToPlay(DamageType damageType, ElementalType elementalType) {
		switch (damageType) {
			case DamageType.Neutral: 
				playNormalHit = true;
				playElementalHit = elementalType;
				break;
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
		}
	}

	/// <summary>
	/// Plays each flagged category once, plus at most one element sound: the last one recorded in
	/// this batch.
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

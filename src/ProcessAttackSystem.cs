/*
 * Turns each pending melee or dash attack entity into one attack-hit entity for every hitbox it
 * overlaps, then removes the attack. For each attack it runs a circle overlap around its position.
 * Player-controlled sources are filtered to monster hitboxes and all other sources to player
 * hitboxes. Each hit copies the source, target, position, damage type and element. Critical hits
 * are rolled per target; with the RoyalSmash flag set, a critical starts a smash spell at that
 * target. A separate roll can also queue one extra smash per attack, and that smash fires only
 * after the loop. Player sources that hit anything also get a mana regen entity.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public sealed class ProcessAttackSystem : IExecuteSystem {

	readonly ConfigContext configContext;
	readonly CombatContext combatContext;
	readonly IGroup<CombatEntity> entities;
	/// <summary>
	/// Read once at construction and copied as an int, so later config changes do not reach this
	/// system.
	/// </summary>
	private int manaRegenPerSwing;

	public ProcessAttackSystem(Contexts contexts) {
		configContext = contexts.config;
		combatContext = contexts.combat;
		manaRegenPerSwing = configContext.gameConfig.value.manaRegenPerSwing;
		entities = combatContext.GetGroup(CombatMatcher
			.AllOf(CombatMatcher.Source, CombatMatcher.Position, CombatMatcher.WeaponSwingNumber)
			.AnyOf(CombatMatcher.Attack, CombatMatcher.DashAttack));
	}

	/// <summary>
	/// Shared overlap buffer reused for every attack. OverlapCircleNonAlloc fills at most 16
	/// colliders, so any further hitboxes in range are not reported for that attack.
	/// </summary>
	private Collider2D[] results = new Collider2D[16];
	
	public void Execute() {
		foreach(var e in entities) {
			var source = e.source.value;
			var hitBox = (source.isPlayerControlled) ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
			int numHits = Physics2D.OverlapCircleNonAlloc(e.position.value, e.attackRange.value, results, hitBox);
			
			// spellShotOut records that a critical has already started a smash, and
			// firstShotForSpell records that the extra smash roll succeeded. Together they limit
			// the deferred smash to at most one per attack.
			bool spellShotOut = false;
			bool firstShotForSpell = false;
			Vector3 firstShotForSpellPos = Vector3.zero;
			
			for(int i = 0; i < numHits; ++i) {
				var target = results[i].gameObject.GetEntityLink().entity as GameEntity;

				// Companion targets dodge a hit with probability companionAttackAvoidance; for
				// example, 0.25 skips about one hit in four.
				if (target.isAIPlayer && Random.value < Contexts.sharedInstance.config.gameConfig.value.companionAttackAvoidance)
					continue;
				
				if(target.isKilled)
					continue;
				
				var attackHit = combatContext.CreateEntity();
				attackHit.isAttackHit = e.isAttack;
				attackHit.isDashAttackHit = e.isDashAttack;
				attackHit.AddPosition(results[i].transform.position);
				attackHit.AddSource(source);
				attackHit.AddTarget(target);
				
				DamageType damageType = Utils.GetDamageType(source.stats.elementalType, target);
				attackHit.AddDamageType(damageType);
				attackHit.AddElementalType(source.stats.elementalType);
				
				// Only the third swing of a combo gets the config critical chance. Passive crit is
				// a percentage, so a third swing with 0.2 from config and critChance 10 crits when
				// Random.value is below 0.3.
				float strongChance = (e.weaponSwingNumber.value == 3) ? configContext.gameConfig.value.criticalHitChance : 0f;
				float passiveChance = source.hasPassiveStats ? source.passiveStats.critChance.Value / 100f : 0f;
				if (Random.value < strongChance + passiveChance) {
					attackHit.isCriticalHit = true;
					if(Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash)) {
						Contexts.sharedInstance.combat.StartSpellCommand(source, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash, 1, results[i].gameObject.transform.position);
						spellShotOut = true;
					}
				}
				
				// Rolled only for player sources, and only while no smash has started for this
				// attack and none is queued. The position is stored so the spell can start after
				// the loop.
				if(Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash) && !spellShotOut && !firstShotForSpell && source.isPlayerControlled) {
					if (Random.value < configContext.gameConfig.value.royalArtsSettings.royalSmashHitChance) {
						//only allow one shot
						firstShotForSpell = true;
						firstShotForSpellPos = results[i].gameObject.transform.position;
					}
				}
			}
			
			if(source.isPlayerControlled) {
				if(numHits > 0) {
					int passiveRegen = source.passiveStats.manaRegen.Value;
					combatContext.CreateManaRegenEntity(source, manaRegenPerSwing + passiveRegen);
					
					// The deferred smash fires only when the attack hit something and its roll
					// succeeded.
					if(firstShotForSpell) {
						Contexts.sharedInstance.combat.StartSpellCommand(source, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash, 1, firstShotForSpellPos);
					}
				} 
			}
			// The attack entity is consumed in the same Execute call whether or not it hit
			// anything.
			e.isDestroyed = true;
		}
	}
}

/*
 * Drives a unit's attack animation state: on entering, a player-controlled unit with the logical
 * melee or ranged weapon gets a charge toward a target or input direction, while any other unit is
 * treated as a monster whose hit moment is read from the upcoming clip's events and then tracked.
 * While in the state, a monster's progress toward that hit moment is recomputed every update, and
 * the swing fires once it reaches 1. On exit, movement is re-enabled and any pending hit tracking
 * is dropped. The collider buffer, monster list and hit time are fields shared between these
 * callbacks.
 */
using Rewired;
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas.Unity;
using CatQuest.Data;

public class UnitAttackAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Function name looked up among the clip's animation events to find the moment the attack
    /// lands.
    /// </summary>
    static readonly string OnAttackAnimationHit = "OnAttackAnimationHit";

    /// <summary>
    /// Fixed buffer for the overlap query; at most eight hitboxes are collected per scan.
    /// </summary>
    Collider2D[] colliders = new Collider2D[8];
    /// <summary>
    /// Refilled by each ScanForTargetableMonsters call and read right after by the CombatHelper
    /// pickers.
    /// </summary>
    List<GameEntity> monsters = new List<GameEntity>();

    private CombatEntity combatEntity;

    /// <summary>
    /// Seconds into the clip at which the hit event sits; written on enter for monsters and used as
    /// the divisor in OnStateUpdate.
    /// </summary>
    private float attackAnimationHitTime;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The entity is found through the Unit component on the animator's parent hierarchy; every
        // callback repeats this lookup.
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        if (source.isPlayerControlled)
        {
            // Weapons are matched against the two logical weapons from config; a weapon matching
            // neither gets no charge.
            if (source.weapon.value == Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalMeleeWeapon)
            {
                HandleMeleeWeaponAttack(source);
            }
            else if (source.weapon.value == Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalRangedWeapon)
            {
                HandleRangedWeaponAttack(source);
            }

            // AI companions spend one attack per swing, clamped so 0 stays 0 instead of going to
            // -1.
            if (source.isAIPlayer)
            {
                source.companionAIState.attacksLeft = Mathf.Max(source.companionAIState.attacksLeft - 1, 0);
            }
        }
        else/*Monster*/
        {
            // Get attack animation hit time.
            AnimationEvent[] events = animator.GetNextAnimatorClipInfo(layerIndex)[0].clip.events;
            // If several events carry the hit name, the last one in the array wins.
            foreach (AnimationEvent e in events)
            {
                if (e.functionName == OnAttackAnimationHit)
                {
                    this.attackAnimationHitTime = e.time;
                }
            }

            /////////////////////////adding tracking of animation progress and queueing attack hits
            source.AddAttackAnimationTime(0);
            // Only melee monsters create an attack tell; ranged monsters go straight to progress
            // tracking.
            if (!source.unit.data.isRanged)
            {
                Contexts.sharedInstance.combat.CreateAttackTell(source);
            }
        }
        // Both players and monsters are locked in place for the attack; OnStateExit releases this.
        source.isMovable = false;
        source.isAttacking = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        if (!source.isPlayerControlled)
        {
            // Elapsed clip seconds divided by the scaled hit time. Example: normalizedTime 0.25,
            // length 2 gives 0.5 s; hit time 1 with both speeds 1 gives progress 0.5, and
            // normalizedTime 0.5 gives 1, which triggers the swing.
            float attackProgress = stateInfo.normalizedTime * stateInfo.length / (attackAnimationHitTime / stateInfo.speedMultiplier / animator.speed);
            // The component doubles as a once-only guard: it is removed when the hit fires, so
            // later updates skip the swing.
            if (source.hasAttackAnimationTime)
            {
                source.attackAnimationTime.value = attackProgress;
                if (attackProgress >= 1)
                { 
                    source.weapon.value.OnWeaponSwing(source);
                    if (source.unit.data.onAttackHitSFX != null)
                    {
                        Contexts.sharedInstance.audio.CreateSFX(source.unit.data.onAttackHitSFX);
                    }
                    source.RemoveAttackAnimationTime();
                }
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        // Disabled entities, and those neither player-controlled nor monster, keep their attack
        // flags untouched.
        if (source.isEnabled && (source.isPlayerControlled || source.isMonster))
        {
            if (source.isPlayerControlled)
            {
                source.isMovable = true;
                source.isAttacking = false;
            }
            else
            {
                // A monster leaving the state before its hit moment drops the tracking, so no
                // swing fires.
                if (source.hasAttackAnimationTime)
                {
                    source.RemoveAttackAnimationTime();
                }
            }
            source.isMovable = true;
            source.isAttacking = false;
        }
    }

    /// <summary>
    /// Target priority is the input-selected entity first, otherwise the best-facing monster found
    /// within the unit's charge range.
    /// </summary>
    private void HandleMeleeWeaponAttack(GameEntity source)
    {
        float chargeDistance = Contexts.sharedInstance.config.gameConfig.value.weaponSettings.meleeBaseChargeDistance;
        GameEntity targetMonster = null;

        if (Contexts.sharedInstance.input.hasInputSelectedGameEntity)
        {
            targetMonster = Contexts.sharedInstance.input.inputSelectedGameEntity.value;
        }
        else
        {
            ScanForTargetableMonsters(source.position.value, source.chargeRange.value, Constants.LayerMask.MonsterHitbox);
            targetMonster = CombatHelper.PickMonsterWithFacingPriority(source, monsters);
        }

        // With a target, the charge aims at it; without one, a charge happens only if an attack
        // command supplies a direction.
        if (targetMonster != null)
        {
            // Adjust the attack so that the player only stops in front of the target monster at the end of the charge.
            Vector3 direction = targetMonster.position.value - source.position.value;
            float distance = direction.magnitude;   // Distance between the player and the monster.
            float playerRadius = source.unitViewController.value.hitbox.radius;
            float monsterRadius = targetMonster.unitViewController.value.hitbox.radius;

            source.facing.value = direction / distance;
            // Gap between hitbox edges, capped by chargeRange and floored at 0. Example: distance
            // 5, radii 0.5 and 1 gives 3.5; with chargeRange 3 the charge is 3; overlapping
            // hitboxes give 0.
            chargeDistance = Mathf.Max(0, Mathf.Min(distance - playerRadius - monsterRadius, source.chargeRange.value));
            source.ReplaceCharge(source.facing.value, chargeDistance, Contexts.sharedInstance.config.gameConfig.value.meleeWeaponChargeDuration);
        }
        else // No monster in range.
        {
            if (source.hasAttackCommand)
            {
                source.facing.value = source.attackCommand.direction;
                // Only this no-target path uses the configured base charge distance unchanged.
                source.ReplaceCharge(source.facing.value, chargeDistance, Contexts.sharedInstance.config.gameConfig.value.meleeWeaponChargeDuration);
            }
        }
    }

    /// <summary>
    /// Starts from the current facing and base charge distance, then narrows direction and distance
    /// from a selection, a scanned target or move input.
    /// </summary>
    private void HandleRangedWeaponAttack(GameEntity source)
    {
        Vector3 attackDirection = (Vector3)source.facing.value;
        float chargeDistance = Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedBaseChargeDistance;
        if (Contexts.sharedInstance.input.hasInputSelectedGameEntity)
        {
            // A selected entity sets only the direction; the base charge distance stays
            // unshortened.
            attackDirection = Vector3.Normalize(Contexts.sharedInstance.input.inputSelectedGameEntity.value.position.value - source.position.value);
        }
        else
        {
            ScanForTargetableMonsters(source.position.value, source.attackRange.value, Constants.LayerMask.MonsterHitbox);
            // AI players pick by facing priority, human players by a cone around their move
            // direction.
            GameEntity targetMonster = source.isAIPlayer ? CombatHelper.PickMonsterWithFacingPriority(source, monsters) : CombatHelper.PickMonsterWithMoveDirectionCone(source, monsters);

            if (targetMonster != null)
            {
                // Adjust the attack so that the projectile is still charging at the end of the charge when it hits the monster.
                Vector3 direction = targetMonster.position.value - source.position.value;
                float distance = direction.magnitude;   // Distance between the player and the monster.
                attackDirection = direction / distance;
                float playerRadius = source.unitViewController.value.hitbox.radius;
                float monsterRadius = targetMonster.unitViewController.value.hitbox.radius;

                // Base distance shortened to the gap between hitboxes, never below 0. Example:
                // base 4, distance 3, radii 0.5 each gives 2.
                chargeDistance = Mathf.Max(0, Mathf.Min(chargeDistance, distance - playerRadius - monsterRadius));
            }
            else
            {
                Vector2 moveAttackDirection = source.moveDirection.value;
                // With no target, a non-zero move input overrides the facing; otherwise the facing
                // is kept.
                if (moveAttackDirection.sqrMagnitude > float.Epsilon)
                {
                    attackDirection = moveAttackDirection;
                }
            }
        }
        source.facing.value = attackDirection;
        source.ReplaceCharge(source.facing.value, chargeDistance, Contexts.sharedInstance.config.gameConfig.value.rangedWeaponChargeDuration);
    }
    /// <summary>
    /// Clears the shared list, then fills it with the entities linked to the overlapping hitboxes;
    /// a link whose entity is not a GameEntity adds null.
    /// </summary>
    void ScanForTargetableMonsters(Vector3 position, float maxRange, int mask)
    {
        monsters.Clear();
        int colliderCount = Physics2D.OverlapCircleNonAlloc(position, maxRange, colliders, mask);
        for (int i = 0; i < colliderCount; i++)
        {
            monsters.Add(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
        }
    }
}

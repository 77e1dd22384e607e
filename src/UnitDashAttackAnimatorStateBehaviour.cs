/*
 * Drives the dash-attack animation state: on entering, it picks a target and issues a charge whose
 * distance and duration come from the weapon settings, with melee split into long and normal
 * weapons. Melee targeting tries the input-selected monster if it is inside dash range, else a
 * circle cast along the facing widened by angled retries, else a facing-priority pick over an
 * overlap scan. Rolling and self-movement are blocked on enter; rolling reopens once the state
 * passes a configured normalized time, and both are cleared on exit. The hit buffers and monster
 * list are shared between the scan methods and the pickers, so a scan must run right before each
 * pick.
 */
using Rewired;
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas.Unity;
using CatQuest.Data;

public class UnitDashAttackAnimatorStateBehaviour : StateMachineBehaviour
{

    /// <summary>
    /// Normalized state time after which CannotRoll is lifted; read from config on each enter.
    /// </summary>
    private float dashSlashToRollTransitionExitTime;

    /// <summary>
    /// Fixed buffers of eight; each scan keeps at most eight results.
    /// </summary>
    Collider2D[] colliders = new Collider2D[8];
    RaycastHit2D[] raycastHits = new RaycastHit2D[8];
    List<GameEntity> monsters = new List<GameEntity>();

    /// <summary>
    /// One shared comparer orders cast hits nearest first so PickFirstMonster returns the closest.
    /// </summary>
    static RaycastHit2DDistanceComparer comparer = new RaycastHit2DDistanceComparer();
    public class RaycastHit2DDistanceComparer : IComparer<RaycastHit2D>
    {
        public int Compare(RaycastHit2D x, RaycastHit2D y)
        {
            return x.distance.CompareTo(y.distance);
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;

        // Weapons matching neither logical weapon get no charge, but the state flags below are
        // still set.
        if (source.weapon.value == Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalMeleeWeapon)
        {
            HandleMeleeWeaponAttack(source);
        }
        else if (source.weapon.value == Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalRangedWeapon)
        {
            HandleRangedWeaponAttack(source);
        }
        source.isMovable = false;
        source.isAttacking = true;

        dashSlashToRollTransitionExitTime = Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.dashSlashToRollTransitionExitTime;
        // Blocks rolling and self-driven movement for the dash; OnStateUpdate lifts CannotRoll and
        // OnStateExit clears both.
        source.unitFlags.value = Utils.SetUnitFlag(source.unitFlags.value, UnitFlags.CannotRoll | UnitFlags.CannotMoveOnItsOwn);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;

        // Lifted on every update past the exit time. Example: exit time 0.7 keeps rolling blocked
        // until 70% of the state.
        if (stateInfo.normalizedTime > dashSlashToRollTransitionExitTime)
        {
            source.unitFlags.value = Utils.UnsetUnitFlag(source.unitFlags.value, UnitFlags.CannotRoll);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        if (source.isEnabled && (source.isPlayerControlled || source.isMonster))
        {
            source.isMovable = true;
            source.isAttacking = false;
            // CannotRoll is also cleared here, in case the state is left before the exit time.
            source.unitFlags.value = Utils.UnsetUnitFlag(source.unitFlags.value, UnitFlags.CannotRoll | UnitFlags.CannotMoveOnItsOwn);
        }
    }

    /// <summary>
    /// Distance, range and duration come from the long-weapon settings when the equipped weapon is
    /// flagged long, otherwise from the normal settings; an empty weapon slot counts as normal.
    /// </summary>
    private void HandleMeleeWeaponAttack(GameEntity source)
    {
        EquippedItem equippedWeapon = ScriptingUtils.GetEquippedItemOnCharacter(source.playerCharacter.value, EquipmentPartType.Weapon);
        var isLongWeaponEquipped = equippedWeapon.equipment != null && equippedWeapon.equipment.itemData.isLongWeapon;

        var weaponSettings = Contexts.sharedInstance.config.gameConfig.value.weaponSettings;

        float dashChargeDistance = isLongWeaponEquipped ? weaponSettings.longWeapon.dashChargeDistance : weaponSettings.normalWeapon.dashChargeDistance;
        float dashChargeRange = isLongWeaponEquipped ? weaponSettings.longWeapon.dashChargeRange : weaponSettings.normalWeapon.dashChargeRange;
        float dashChargeDuration = isLongWeaponEquipped ? weaponSettings.longWeapon.dashChargeDuration : weaponSettings.normalWeapon.dashChargeDuration;

        GameEntity targetMonster = null;

        // A selected monster is used only if the overlap scan within dash range contains it;
        // otherwise there is no target and the later fallbacks are not tried.
        if (Contexts.sharedInstance.input.hasInputSelectedGameEntity)
        {
            GameEntity selectedMonster = Contexts.sharedInstance.input.inputSelectedGameEntity.value;
            if (ScanForTargetableMonstersOverlapCircle(source.position.value, dashChargeRange, Constants.LayerMask.MonsterHitbox))
            {
                foreach (var monster in monsters)
                {
                    if (monster == selectedMonster)
                    {
                        targetMonster = selectedMonster;
                        break;
                    }
                }
            }
        }
        else if (ScanForTargetableMonstersCircleCast(source.position.value, source.unitViewController.value.hitbox.radius, source.facing.value, dashChargeRange, Constants.LayerMask.MonsterHitbox))
        {
            targetMonster = PickFirstMonster();
        }
        else
        {
            ScanForTargetableMonstersOverlapCircle(source.position.value, dashChargeRange, Constants.LayerMask.MonsterHitbox);
            targetMonster = PickMonsterWithFacingPriority(source);
        }

        if (targetMonster != null)
        {
            // Adjust the attack so that the player only stops in front of the target monster at the end of the charge.
            Vector3 direction = targetMonster.position.value - source.position.value;
            float distance = direction.magnitude;   // Distance between the player and the monster.

            source.facing.value = direction / distance;

            float playerRadius = source.unitViewController.value.hitbox.radius;
            float monsterRadius = targetMonster.unitViewController.value.hitbox.radius;
            // Distance between hitbox edges, floored at 0 and not capped by dash range. Example:
            // distance 4, radii 0.5 and 0.5 gives 3.
            dashChargeDistance = Mathf.Max(distance - playerRadius - monsterRadius, 0);
            source.ReplaceCharge(source.facing.value, dashChargeDistance, dashChargeDuration);
        }
        else // No monster in range.
        {
            // Without a target, the full configured dash distance is used, and only when an attack
            // command supplies the direction.
            if (source.hasAttackCommand)
            {
                source.facing.value = source.attackCommand.direction;
                source.ReplaceCharge(source.facing.value, dashChargeDistance, dashChargeDuration);
            }
        }
    }

    /// <summary>
    /// Uses the ranged dash settings; the direction comes from the selection, a scanned target, or
    /// move input, in that order.
    /// </summary>
    private void HandleRangedWeaponAttack(GameEntity source)
    {
        Vector3 attackDirection = (Vector3)source.facing.value;
        var weaponSettings = Contexts.sharedInstance.config.gameConfig.value.weaponSettings;
        float dashChargeDistance = weaponSettings.rangedWeapon.dashChargeDistance;
        float dashChargeDuration = weaponSettings.rangedWeapon.dashChargeDuration;

        if (Contexts.sharedInstance.input.hasInputSelectedGameEntity)
        {
            // A selected entity sets only the direction; the dash distance stays at the configured
            // value.
            attackDirection = Vector3.Normalize(Contexts.sharedInstance.input.inputSelectedGameEntity.value.position.value - source.position.value);
        }
        else
        {
            ScanForTargetableMonstersOverlapCircle(source.position.value, source.attackRange.value, Constants.LayerMask.MonsterHitbox);
            GameEntity targetMonster = source.isAIPlayer ? PickMonsterWithFacingPriority(source) : PickMonsterWithMoveDirectionCone(source);

            if (targetMonster != null)
            {
                // Adjust the attack so that the projectile is still charging at the end of the charge when it hits the monster.
                Vector3 direction = targetMonster.position.value - source.position.value;
                float distance = direction.magnitude;   // Distance between the player and the monster.
                attackDirection = direction / distance;
                float playerRadius = source.unitViewController.value.hitbox.radius;
                float monsterRadius = targetMonster.unitViewController.value.hitbox.radius;

                // Configured distance shortened to the gap between hitboxes, never below 0.
                dashChargeDistance = Mathf.Max(0, Mathf.Min(dashChargeDistance, distance - playerRadius - monsterRadius));
            }
            else
            {
                Vector2 moveAttackDirection = source.moveDirection.value;
                // A non-zero move input replaces the facing when nothing was targeted.
                if (moveAttackDirection.sqrMagnitude > float.Epsilon)
                {
                    attackDirection = moveAttackDirection;
                }
            }
        }
        source.facing.value = attackDirection;
        source.ReplaceCharge(source.facing.value, dashChargeDistance, dashChargeDuration);
    }
    /// <summary>
    /// Casts straight ahead, then at -22.5°, +22.5°, -45° and +45° around the z axis, stopping at
    /// the first cast that hits. The hits found are sorted by distance into the monster list, and
    /// the method returns whether anything was hit.
    /// </summary>
    bool ScanForTargetableMonstersCircleCast(Vector3 position, float radius, Vector3 direction, float distance, int mask)
    {
        monsters.Clear();

        int hitCount = 0;
        hitCount = Physics2D.CircleCastNonAlloc(position, radius, direction, raycastHits, distance, mask);
        if (hitCount == 0)
        {
            for (int i = 1; i <= 2; i++)
            {
                Vector3 leftBiasDirection = Quaternion.Euler(0, 0, i * 22.5f * -1f) * direction;
                hitCount = Physics2D.CircleCastNonAlloc(position, radius, leftBiasDirection, raycastHits, distance, mask);
                if (hitCount > 0)
                {
                    break;
                }
                Vector3 rightBiasDirection = Quaternion.Euler(0, 0, i * 22.5f) * direction;
                hitCount = Physics2D.CircleCastNonAlloc(position, radius, rightBiasDirection, raycastHits, distance, mask);
                if (hitCount > 0)
                {
                    break;
                }
            }
        }
        // Only the first hitCount entries are sorted, since the rest of the buffer may hold stale
        // hits from earlier casts.
        Array.Sort(raycastHits, 0, hitCount, comparer);
        for (int i = 0; i < hitCount; i++)
        {
            monsters.Add(raycastHits[i].collider.gameObject.GetEntityLink().entity as GameEntity);
        }
        return hitCount > 0;
    }
    /// <summary>
    /// Clears and refills the monster list from hitboxes overlapping the circle; returns whether
    /// any were found.
    /// </summary>
    bool ScanForTargetableMonstersOverlapCircle(Vector3 position, float maxRange, int mask)
    {
        monsters.Clear();
        int hitCount = Physics2D.OverlapCircleNonAlloc(position, maxRange, colliders, mask);
        for (int i = 0; i < hitCount; i++)
        {
            monsters.Add(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
        }
        return hitCount > 0;
    }
    /// <summary>
    /// Returns the nearest cast hit, because the circle cast sorted the list; null when the list is
    /// empty.
    /// </summary>
    GameEntity PickFirstMonster()
    {
        if (monsters.Count == 0)
        {
            return null;
        }
        return monsters[0];
    }
    /// <summary>
    /// Picks the living monster with the smallest angle between the facing and the direction to it;
    /// on a tie the earlier one is kept, and null is returned if every monster is killed or none
    /// was found.
    /// </summary>
    GameEntity PickMonsterWithFacingPriority(GameEntity source)
    {
        float moveDirectionSqrMagnitude = source.moveDirection.value.sqrMagnitude;
        Vector2 facing = source.facing.value;

        Vector3 position = source.position.value;

        GameEntity result = null;
        float smallestAngle = Mathf.Infinity;
        foreach (var monster in monsters)
        {
            if (!monster.isKilled)
            {
                float angle = Vector3.Angle((Vector3)facing, monster.position.value - position);
                if (angle < smallestAngle)
                {
                    smallestAngle = angle;
                    result = monster;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// When moving, only monsters within half the configured auto-target angle of the move
    /// direction count. Example: 60 gives a 30° limit, so a monster at 40° is skipped. When not
    /// moving, Unity's Vector3.Angle returns 0 for a zero vector, so the first living monster wins.
    /// </summary>
    GameEntity PickMonsterWithMoveDirectionCone(GameEntity source)
    {
        Vector2 moveDirection = source.moveDirection.value;
        float moveDirectionSqrMagnitude = moveDirection.sqrMagnitude;
        Vector3 position = source.position.value;
        float moveDirectionAutoTargetAngle = Contexts.sharedInstance.config.gameConfig.value.rangedWeaponAutoTargetAngle / 2;

        GameEntity result = null;
        float smallestAngle = Mathf.Infinity;
        foreach (var monster in monsters)
        {
            if (!monster.isKilled)
            {
                float angle = Vector3.Angle((Vector3)moveDirection, monster.position.value - position);
                if (moveDirectionSqrMagnitude > float.Epsilon && angle > moveDirectionAutoTargetAngle)
                {
                    continue;
                }
                if (angle < smallestAngle)
                {
                    smallestAngle = angle;
                    result = monster;
                }
            }
        }
        return result;
    }
}

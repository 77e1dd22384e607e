/*
 * Runs a unit's roll animation state: on entering, it charges the unit along a direction taken
 * from a roll command or move input, makes it unable to be hit, and may cast the roll-attack spell
 * for the player. Each update opens dash-attack only inside a configured window of normalized
 * time, and on exit movement, hit vulnerability and dash-attack are restored.
 */
using Rewired;
using UnityEngine;
using Entitas.Unity;
using CatQuest.Data;

public class UnitRollAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Window of normalized state time, copied from config on enter, in which dash-attack is
    /// allowed.
    /// </summary>
    private RangedFloat rollToDashSlashTransitionRange;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;

        GameConfigData gameConfig = Contexts.sharedInstance.config.gameConfig.value;

        source.isMovable = false;
        source.isRolling = true;
        // A pending roll command sets the distance and is consumed here; move input, if present,
        // overrides its direction.
        if (source.hasRollCommand)
        {
            source.facing.value = source.rollCommand.direction;

            // If we have movement inputs, roll in that direction
            Vector2 moveDirection = source.moveDirection.value;
            if (moveDirection.sqrMagnitude > float.Epsilon)
            {
                source.facing.value = moveDirection;
            }

            source.ReplaceCharge(source.facing.value, source.rollCommand.distance, gameConfig.rollDuration);
            source.RemoveRollCommand();
        }
        else
        {
            // Without a command, the unit rolls along its current facing for its stat-based roll
            // distance.
            source.ReplaceCharge(source.facing.value, source.stats.rollDistance.Value, gameConfig.rollDuration);
        }
        source.unitFlags.value = Utils.SetUnitFlag(source.unitFlags.value, UnitFlags.CannotGetHit);

        // Casting Roll Attack if the flag is present.
        RoyalArtsFlags royalArtsFlags = Contexts.sharedInstance.gameState.royalArtsFlags.value;
        // Only player-controlled units cast the roll attack, and only when the RollAttack royal
        // art flag is set.
        if (source.isPlayerControlled && Utils.HasRoyalArtsFlag(royalArtsFlags, RoyalArtsFlags.RollAttack))
        {
            Contexts.sharedInstance.combat.CreateSpellCommand(source, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.rollAttack, 1);
        }

        rollToDashSlashTransitionRange = Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.rollToDashSlashTransitionRange;
        // Dash-attack starts blocked until OnStateUpdate finds the time inside the window.
        source.unitFlags.value = Utils.SetUnitFlag(source.unitFlags.value, UnitFlags.CannotDashAttack);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        float t = stateInfo.normalizedTime;

        // Both ends are inclusive. Example: a window of 0.4–0.8 allows dash-attack at 0.4 and 0.5,
        // and blocks it at 0.85.
        if (t < rollToDashSlashTransitionRange.minValue || t > rollToDashSlashTransitionRange.maxValue)
        {
            source.unitFlags.value = Utils.SetUnitFlag(source.unitFlags.value, UnitFlags.CannotDashAttack);
        }
        else
        {
            source.unitFlags.value = Utils.UnsetUnitFlag(source.unitFlags.value, UnitFlags.CannotDashAttack);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        if (source.isEnabled && (source.isPlayerControlled || source.isMonster))
        {
            source.isMovable = true;
            source.isRolling = false;
            source.unitFlags.value = Utils.UnsetUnitFlag(source.unitFlags.value, UnitFlags.CannotGetHit);
            source.unitFlags.value = Utils.UnsetUnitFlag(source.unitFlags.value, UnitFlags.CannotDashAttack);
        }
    }
}

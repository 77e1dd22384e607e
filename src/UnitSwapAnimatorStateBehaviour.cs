/*
 * Animator state hook that locks a unit while its swap animation plays. On entering the state it
 * stops movement, drops pending roll and attack commands and any charge, and sets the locking
 * flags. On leaving it clears those flags, makes the unit movable again and zeroes its move speed.
 * The Unit component must sit on the animator's object or a parent.
 */
using UnityEngine;

public class UnitSwapAnimatorStateBehaviour : StateMachineBehaviour
{
	/// <summary>
	/// The flags set on entry and cleared on exit. The exit clears every flag in this mask,
	/// including any that were already set before entry.
	/// </summary>
	private UnitFlags animStateFlags =
		UnitFlags.CannotMove
		| UnitFlags.CannotAttack
		| UnitFlags.CannotRoll
		| UnitFlags.CannotGetHit
		| UnitFlags.CannotSwap;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		var unit = animator.GetComponentInParent<Unit>();
		var entity = unit.entity;

		entity.isMovable = false;
		entity.isMoving = false;
		// Queued commands are removed so they don't run once the swap ends.
		if (entity.hasRollCommand)
		{
			entity.RemoveRollCommand();
		}
		if (entity.hasAttackCommand)
		{
			entity.RemoveAttackCommand();
		}
		if (entity.hasCharge)
		{
			entity.RemoveCharge();
		}
		entity.ReplaceUnitFlags(Utils.SetUnitFlag(entity.unitFlags.value, animStateFlags));
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		var unit = animator.GetComponentInParent<Unit>();
		var entity = unit.entity;

		entity.isMovable = true;
		entity.isMoving = false;
		entity.ReplaceUnitFlags(Utils.UnsetUnitFlag(entity.unitFlags.value, animStateFlags));
		// Zeroed so the unit starts from rest after the swap.
		entity.moveSpeed.value = 0f;
	}
}

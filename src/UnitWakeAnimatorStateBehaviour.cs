/*
 * Animator state hook that locks a unit during its wake animation. Entry makes the unit unmovable
 * and sets a mask of flags. These block moving, attacking, rolling, being hit, swapping,
 * teleporting and being targeted. Exit reverses both. Unlike the swap hook, queued commands and
 * charge are left untouched. The Unit component must be found on the animator's object or a
 * parent.
 */
using UnityEngine;

public class UnitWakeAnimatorStateBehaviour : StateMachineBehaviour
{
	private UnitFlags animStateFlags =
		UnitFlags.CannotMove
		| UnitFlags.CannotAttack
		| UnitFlags.CannotRoll
		| UnitFlags.CannotGetHit
		| UnitFlags.CannotSwap
		| UnitFlags.CannotTeleport
		| UnitFlags.CannotBeTargeted;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		var unit = animator.GetComponentInParent<Unit>();
		var entity = unit.entity;
		entity.isMovable = false;
		entity.ReplaceUnitFlags(Utils.SetUnitFlag(entity.unitFlags.value, animStateFlags));
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		var unit = animator.GetComponentInParent<Unit>();
		var entity = unit.entity;
		entity.isMovable = true;
		entity.ReplaceUnitFlags(Utils.UnsetUnitFlag(entity.unitFlags.value, animStateFlags));
		// Clears the untargetable flag with a direct field write, in addition to the masked clear
		// in the line above.
		if (Utils.HasUnitFlag(entity.unitFlags.value, UnitFlags.CannotBeTargeted))
		{
			entity.unitFlags.value = Utils.UnsetUnitFlag(entity.unitFlags.value, UnitFlags.CannotBeTargeted);
		}
	}
}

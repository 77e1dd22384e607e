/*
 * Companion condition that detects an imminent hit from its target. It succeeds only when the
 * companion is inside the target's attack range and the target's attack animation time lies in the
 * window [0.6, 0.9).
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskCategory("Cat Quest/Companion")]
	public class CompanionIsTargetAttacking : Conditional {
		public SharedGameEntity entity;

		public override void OnReset() {
			entity = null;
		}

		public override TaskStatus OnUpdate() {
			var a = entity.Value;
			var b = a.companionAIState.target;
			// Without a target there is nothing to dodge.
			if (b == null) {
				return TaskStatus.Failure;
			}

			// Squaring the range lets the check avoid a square root. Example: range 2 gives 4, and
			// a companion 1.9 away (3.61) counts as in range.
			var distanceSqrMagnitude = b.attackRange.value * b.attackRange.value;

			var inAttackRange = (b.view.transform.position - a.view.transform.position).sqrMagnitude < distanceSqrMagnitude;
			// All four conditions must hold; a target without an animation time never qualifies.
			var animationInRange = b.isAttacking && b.hasAttackAnimationTime && b.attackAnimationTime.value >= 0.6f && b.attackAnimationTime.value < 0.9f;
			return inAttackRange && animationInRange  ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

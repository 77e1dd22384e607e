/*
 * Action that drops the entity's pending attack command if it has one, and succeeds in both cases.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Common")]
	public class EntityStopAttack : Action {
		public SharedGameEntity entity;

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			if (e.hasAttackCommand) {
				e.RemoveAttackCommand();
			}

			return TaskStatus.Success;
		}
	}
}

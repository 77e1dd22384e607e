/*
 * Action that copies targetEntity's value into the entity's aIState.target and succeeds; a null
 * value is stored unchanged.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Common")]
	public class EntitySetTarget : Action {
		public SharedGameEntity entity;
		public SharedGameEntity targetEntity;

		public override TaskStatus OnUpdate() {
			entity.Value.aIState.target = targetEntity.Value;
			return TaskStatus.Success;
		}
	}
}

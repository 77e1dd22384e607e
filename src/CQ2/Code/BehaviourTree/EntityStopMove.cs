/*
 * Action that clears the entity's isMoving flag and reports Success on every tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Movement")]
	public class EntityStopMove : Action {
		
		public SharedGameEntity entity;
		public override TaskStatus OnUpdate() {
			entity.Value.isMoving = false;
			return TaskStatus.Success;
		}
	}
}

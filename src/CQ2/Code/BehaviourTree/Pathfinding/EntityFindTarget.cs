/*
 * Movement action that takes an entity, a target entity and a unit-query task, and reports Failure
 * on every tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Follow the target using pseudo pathfinding.")]
	[TaskCategory("Cat Quest/Movement")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
	public class EntityFindTarget : Action {
		public SharedGameEntity entity;
		public SharedGameEntity targetEntity;
		public EntityUnitsWithinBaseTask task;
		

		public override TaskStatus OnUpdate() {
			return TaskStatus.Failure;
		}
	}
}

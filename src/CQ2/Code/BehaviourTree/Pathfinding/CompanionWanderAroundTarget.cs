/*
 * Companion action that writes a random point near its current target into targetPosition; it
 * fails when there is no target.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskCategory("Cat Quest/Companion")]
	public class CompanionWanderAroundTarget : Action {
		public SharedGameEntity entity;
		public SharedVector3 targetPosition;
		public SharedFloat distance;

		public override void OnReset() {
			distance = 1f;
		}
		
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			if (e.companionAIState.target == null) {
				return TaskStatus.Failure;
			}
			
			// z is zeroed after scaling, so the offset is at most distance long. Example: the unit
			// vector (0.6, 0, 0.8) with distance 1 becomes (0.6, 0, 0), which is 0.6 long.
			var offset = Random.onUnitSphere * distance.Value;
			offset.z = 0f;
			targetPosition.Value = e.companionAIState.target.view.transform.position + offset;
			return TaskStatus.Success;
		}
	}
}

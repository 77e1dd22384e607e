/*
 * Monster action that moves directly away from its aIState target every tick and always returns
 * Running.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Flee from target")]
	[TaskCategory("Cat Quest/Monster")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
	public class MonsterFleeFromTarget : Action {
		public SharedGameEntity entity;
		public SharedFloat fleeDistance;
		private Vector3 fleeDirection;

		public override void OnReset() {
			entity = null;
		}

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// Requires a non-null aIState target. Example: target at (2,0) and monster at (0,0)
			// give a flee direction of (-1,0).
			var diff = (e.aIState.target.position.value - e.position.value);
			fleeDirection = (-diff).normalized;
			e.isMoving = true;
			e.facing.value = fleeDirection;
			e.moveDirection.value = fleeDirection;
			return TaskStatus.Running;
		}
	}
}

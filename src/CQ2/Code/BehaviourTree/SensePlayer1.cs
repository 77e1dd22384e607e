/*
 * Conditional that succeeds while player 0's view lies strictly within sensorRadius of the entity.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Common")]
	public class SensePlayer1 : Conditional {
		public SharedGameEntity entity;
		public SharedFloat sensorRadius;
		GameEntity p1;

		/// <summary>
		/// Player 0 is looked up once per start and cached in p1.
		/// </summary>
		public override void OnStart() {
			var context = Contexts.sharedInstance.game;
			p1 = context.GetEntityWithPlayerId(0);
		}

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// Compares squared lengths. Example: radius 3 and distance 2.9 give 8.41 < 9, so the
			// player is in range.
			var inRange = (p1.view.transform.position - e.view.transform.position).sqrMagnitude < sensorRadius.Value * sensorRadius.Value;
			return inRange ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

/*
 * Monster action that rolls away from both players, with a random angular spread, and resets its
 * roll timer.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskCategory("Cat Quest/Monster")]
	public class MonsterRoll : Action {
		public SharedGameEntity entity;

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			var c = Contexts.sharedInstance.game;
			var p1 = c.GetEntityWithPlayerId(0);
			var p2 = c.GetEntityWithPlayerId(1);
			var p0 = e.position.value;
			var d1 = p0 - p1.position.value;
			var d2 = p0 - p2.position.value;
			// Uses the same away-from-both-players sum as MonsterFleeFromPlayers.
			var d3 = (d1 + d2).normalized;
			
			// The integer range gives -135 to 134 degrees, applied as a rotation about the z axis.
			var a = Random.Range(-135, 135);
			d3 = Quaternion.Euler(0f, 0f, a) * d3;
			
			// Restarts the roll timer from the unit's rollInterval; the command uses a fixed
			// distance of 1.1.
			e.aIState.rollTimer = e.unit.data.rollInterval;
			e.ReplaceRollCommand(d3.normalized, 1.1f, Time.time);
			return TaskStatus.Success;
		}
	}
}

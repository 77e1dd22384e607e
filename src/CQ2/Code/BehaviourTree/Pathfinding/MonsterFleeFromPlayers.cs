/*
 * Monster action that runs from both players while any player hitbox is within fleeDistance. It
 * returns Running while fleeing, and succeeds with isMoving cleared once no player is in range.
 * Players with ids 0 and 1 must both exist.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Flee from players")]
	[TaskCategory("Cat Quest/Monster")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
	public class MonsterFleeFromPlayers : Action {
		public SharedGameEntity entity;
		public SharedFloat fleeDistance;
		private Vector3 fleeDirection;

		public override void OnReset() {
			entity = null;
		}
		
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			var c = Contexts.sharedInstance.game;
			var p1 = c.GetEntityWithPlayerId(0);
			var p2 = c.GetEntityWithPlayerId(1);
			var p0 = e.position.value;
			var d1 = p0 - p1.position.value;
			var d2 = p0 - p2.position.value;
			// Sums the away-vectors. Example: a monster at (0,0) with players at (1,0) and (0,1)
			// gives (-1,-1), which normalizes to about (-0.71,-0.71).
			fleeDirection = (d1 + d2).normalized;
			
			// A non-zero overlap count means at least one player hitbox lies inside the circle.
			var playerInRange = Physics2DUtility.OverlapCircle(e.position.value, fleeDistance.Value, Constants.LayerMask.PlayerHitbox) != 0;
			if(!playerInRange) {
				e.isMoving = false;
				return TaskStatus.Success;
			}
			e.isMoving = true;
			e.facing.value = fleeDirection;
			e.moveDirection.value = fleeDirection;

			return TaskStatus.Running;
		}
	}
}

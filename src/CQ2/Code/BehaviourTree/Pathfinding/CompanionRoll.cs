/*
 * Companion action that issues a roll command pointing directly away from the target entity, using
 * the companion's own roll distance.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskCategory("Cat Quest/Companion")]
	public class CompanionRoll : Action {
		public SharedGameEntity entity;
		public SharedGameEntity targetEntity;
		
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			var t = targetEntity.Value;
			// With no target, it succeeds without rolling.
			if (t == null) {
				return TaskStatus.Success;
			}
			// Points from the target's position to the companion's view position, which is away
			// from the target.
			var direction = e.view.transform.position - t.position.value;
			e.ReplaceRollCommand(direction.normalized, e.stats.rollDistance.Value, Time.time);
			return TaskStatus.Success;
		}
	}
}

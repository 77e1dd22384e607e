/*
 * Action that stores the closest targetable unit from the query task's list into storeIn, or fails
 * with storeIn left null.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Follow the target using pseudo pathfinding.")]
	[TaskCategory("Cat Quest/Movement")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
	public class EntityPickNearestUnit : Action {
		public SharedGameEntity entity;
		public EntityUnitsWithinBaseTask task;
		public SharedGameEntity storeIn;

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// Cleared first, so Failure never leaves a stale target behind.
			storeIn.Value = null;

			GameEntity closest = null;
			var closestDistance = float.PositiveInfinity;
			foreach (var unit in task.units) {
				// Killed units and units that cannot be targeted are never chosen.
				if (unit.isKilled || Utils.HasUnitFlag(unit.unitFlags.value, UnitFlags.CannotBeTargeted)) {
					continue;
				}
	
				var diff = unit.view.transform.position - e.view.transform.position;
				// Strict less-than keeps the earlier unit when two are equally close.
				if (diff.sqrMagnitude < closestDistance) {
					closestDistance = diff.sqrMagnitude;
					closest = unit;
				}
			}

			if (closest == null) {
				return TaskStatus.Failure;
			}
			
			storeIn.Value = closest;
			return TaskStatus.Success;
		}

	}
}

/*
 * Action that stores a random living, targetable unit from a distance query into storeIn; it fails
 * when none qualify.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Follow the target using pseudo pathfinding.")]
	[TaskCategory("Cat Quest/Movement")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
	public class EntityPickRandomUnit : Action {
		public SharedGameEntity entity;
		public EntityUnitsWithinDistance task;
		public SharedGameEntity storeIn;
	
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// Killed units and units flagged as untargetable are skipped, as in EntityPickNearestUnit.
			var units = task.units.Where(unit => !unit.isKilled && !Utils.HasUnitFlag(unit.unitFlags.value, UnitFlags.CannotBeTargeted)).ToList();
			// On Failure, storeIn keeps whatever value it held before.
			if (units.Count == 0) {
				return TaskStatus.Failure;
			}
			// The integer Random.Range excludes its maximum, so a count of 3 yields index 0, 1 or
			// 2.
			storeIn.Value = units[Random.Range(0, units.Count)];
			return TaskStatus.Success;
		}
	}
}

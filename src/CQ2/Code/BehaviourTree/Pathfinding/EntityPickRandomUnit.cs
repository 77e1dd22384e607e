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
			// The int Range excludes its upper bound, so the index runs from 0 to Count-1 with
			// equal odds.
			storeIn.Value = task.units.ElementAt(Random.Range(0, task.units.Count));
			return TaskStatus.Success;
		}
	}
}

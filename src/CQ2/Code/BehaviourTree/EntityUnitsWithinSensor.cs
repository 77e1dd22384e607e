/*
 * Conditional that succeeds while the entity's combat sensor has any targets; units returns the
 * sensor's own list on each access.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Common")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
	public class EntityUnitsWithinSensor : EntityUnitsWithinBaseTask {
		public override List<GameEntity> units => entity.Value.unitViewController.value.combatSensor.targets;

		public override TaskStatus OnUpdate() {
			return units.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

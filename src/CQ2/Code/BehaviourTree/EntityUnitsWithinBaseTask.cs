/*
 * Abstract conditional base for unit queries: it carries the querying entity and exposes a units
 * list that pick tasks read.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Common")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
	public abstract class EntityUnitsWithinBaseTask : Conditional {
		public SharedGameEntity entity;
		public abstract List<GameEntity> units { get; }
	}
}

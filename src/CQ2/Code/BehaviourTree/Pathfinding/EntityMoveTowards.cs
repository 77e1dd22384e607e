/*
 * Action that follows a target entity or transform with hysteresis. It stops and succeeds while
 * the distance lies between arriveDistance and a followDistance scaled by the ratio of current to
 * base move speed. Following begins only once the distance exceeds the unscaled followDistance,
 * and after that the entity keeps moving until it enters the stop band. A disabled target entity
 * makes the task fail.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Follow the target using pseudo pathfinding.")]
	[TaskCategory("Cat Quest/Movement")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
	public class EntityMoveTowards : Action {
		public SharedGameEntity entity;
		public SharedFloat followDistance;
		public SharedFloat arriveDistance;
		public SharedGameEntity targetEntity;
		public SharedTransform targetTransform;
		/// <summary>
		/// Layers considered by the obstacle-avoidance scan.
		/// </summary>
		public LayerMask obstacleAvoidanceScanMask = Constants.LayerMask.Obstacle;

		/// <summary>
		/// Persists across ticks; it is set when the target gets too far and cleared on reaching
		/// the stop band.
		/// </summary>
		private bool follow;
		private Vector3 steeringDirection;
		private float lastScan = float.NegativeInfinity;
		
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// Checks only the runtime flag, not the unit-data constraints checked by EntityMoveTo.
			if(Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotMove)) {
				return TaskStatus.Success;
			}
			
			if (targetEntity.Value != null) {
				if (!targetEntity.Value.isEnabled) {
					return TaskStatus.Failure;
				}
				// A set target entity overrides targetTransform, writing its view transform into
				// the shared variable.
				targetTransform.Value = targetEntity.Value.view.transform;
			}

			var diff = (targetTransform.Value.position - e.position.value);
			var distance = diff.magnitude;

			// Example: follow 3, arrive 1 and half speed give a stop band of (1, 1.5). At a
			// distance of 2 the task is Running but idle; at 4 it starts following and stops on
			// reaching 1.4.
			if (distance > arriveDistance.Value &&
			    distance < followDistance.Value * (e.moveSpeed.value / e.unit.data.moveSpeed)) {
				follow = false;
				e.isMoving = false;
				return TaskStatus.Success;	
			}

			// Distances between the scaled and unscaled follow distance do not start following.
			if (!follow && distance > followDistance.Value) {
				follow = true;
			}
			
			if (follow) {
				// Rescans at most every 0.2 s, reusing steeringDirection otherwise; diff/distance
				// is the unit direction.
				if (Time.time - lastScan > 0.2f) {
					steeringDirection = Physics2DUtility.ObstacleAvoidanceScan(e.view.transform.position, diff/distance, e.unitViewController.value.hitbox.radius, 0.15f, (int)obstacleAvoidanceScanMask);	
					lastScan = Time.time;
				}
				
				e.isMoving = true;
				e.facing.value = steeringDirection;
				e.moveDirection.value = steeringDirection;
			}

			// Also Running while idle and not yet following.
			return TaskStatus.Running;
		}
	}
}

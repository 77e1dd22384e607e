/*
 * Action that steers the entity toward targetPosition, or toward targetTransform when
 * useTargetTransform is set. It succeeds at once if the unit cannot move, and also once it
 * arrives, clearing isMoving. Otherwise it sets isMoving, moveDirection and (unless rolling or
 * attacking) facing each tick, then returns Running. Obstacle-avoidance scans run at random
 * intervals of 0.4–0.8 s, and the last steering result is reused between scans. When the optional
 * timeout is enabled, the task fails at most once per timeoutDuration.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskDescription("Move to a Vector3 position or Transform target, while trying to avoid obstacles.")]
	[TaskCategory("Cat Quest/Movement")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
	public class EntityMoveTo : Action {
		public SharedGameEntity entity;
		public SharedVector3 targetPosition;
		public bool useTargetTransform;
		public SharedTransform targetTransform;
		public bool useObstacleAvoidanceScan = true;
		
		/// <summary>
		/// Kept between ticks so that frames without a scan reuse the last computed direction.
		/// </summary>
		private Vector3 steeringDirection;
		/// <summary>
		/// Scales the arrival threshold that OnStart calculates.
		/// </summary>
		public float multiplyCloseEnoughDistance = 1;

		public override void OnReset() {
			entity = null;
			targetPosition = Vector3.zero;
			useTargetTransform = false;
			targetTransform = null;
			useObstacleAvoidanceScan = true;
			multiplyCloseEnoughDistance = 1;
		}
		private float nextScanInterval;
		/// <summary>
		/// Negative infinity makes the first OnUpdate scan immediately.
		/// </summary>
		private float lastScan = float.NegativeInfinity;
		private int mask = Constants.LayerMask.MonsterMovementObstacles;

		private float cachedDistance;
		public override void OnStart() {
			// The threshold is compared with the squared distance, so 0.01 means 0.1 units. A
			// multiplier of 4 gives 0.04, which is 0.2 units.
			cachedDistance = 0.01f * multiplyCloseEnoughDistance;
			nextScanInterval = GetRandomScanInterval();
		}

		public float timeoutDuration = 1f;
		public bool enableTimeout;

		private float lastTimeout = 0f;
		
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			// Either the runtime flag or the unit data's constraint blocks movement; the task then
			// reports Success and leaves isMoving untouched.
			if(Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotMove) || Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotMove)) {
				return TaskStatus.Success;
			}

			var diff = (useTargetTransform ? (targetTransform.Value.position - e.position.value) : (targetPosition.Value - e.position.value));
			var sqrDistance = diff.sqrMagnitude;

			// Arrival stops the movement flag before succeeding.
			if (sqrDistance < cachedDistance) {
				e.isMoving = false;
				return TaskStatus.Success;
			}

			if (useObstacleAvoidanceScan) {
				// Rescans only after the current random interval has passed, then draws a new
				// interval.
				if (Time.time - lastScan > nextScanInterval) {
					var radius = e.unitViewController.value.rbCollider.radius;
					steeringDirection = Physics2DUtility.ObstacleAvoidanceScan(e.position.value, diff.normalized, radius, radius*0.5f, mask);
					lastScan = Time.time;
					nextScanInterval = GetRandomScanInterval();
				}	
			} else {
				// Without scanning, the entity heads straight at the target every tick.
				steeringDirection = diff.normalized;
			}
			
			e.isMoving = true;
			// Facing stays fixed during a roll or an attack; the movement direction still changes.
			if (!e.isRolling && !e.isAttacking) {
				e.facing.value = steeringDirection;
			}
			e.moveDirection.value = steeringDirection;

			// lastTimeout is updated only by this check, so it marks the previous timeout.
			if (enableTimeout && ((Time.time) > (lastTimeout + timeoutDuration))) {
				lastTimeout = Time.time;
				return TaskStatus.Failure;
			}

			return TaskStatus.Running;
		}

		float GetRandomScanInterval() {
			return UnityEngine.Random.Range(0.4f, 0.8f);
		}
	}
}

/*
 * Action that shortens movePosition to the first land-boundary hit along the ray from the entity
 * toward it, and always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding {
	[TaskCategory("Cat Quest/Movement")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
	public class EntityRaycastMoveTarget : Action {
		public SharedGameEntity entity;
		public SharedVector3 movePosition;
		public float raycastDistance;

		/// <summary>
		/// A single-slot buffer, so only one hit is recorded.
		/// </summary>
		private RaycastHit2D[] hitInfo = new RaycastHit2D[1];
		
		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			var diff = movePosition.Value - e.view.transform.position;
			// The ray length is raycastDistance, not the distance to movePosition, so a boundary
			// beyond the target can still pull the point in.
			if (Physics2D.RaycastNonAlloc(e.view.transform.position, diff, hitInfo, raycastDistance,
			        Constants.LayerMask.LandBoundary) > 0) {
				// The Vector2 hit point becomes a Vector3 with z set to 0.
				movePosition.Value = hitInfo[0].point;
			}

			return TaskStatus.Success;
		}
	}
}

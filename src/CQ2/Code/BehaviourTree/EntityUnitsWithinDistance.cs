/*
 * Conditional that gathers hostile units whose hitboxes overlap a circle around the entity and
 * succeeds if any are found. OnStart fixes both the hostile layer mask and the radius, so changes
 * to distance while the task is running take effect only on the next start. Each OnUpdate clears
 * and refills the list exposed as units.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Entitas.Unity;
using Gardaro.Core;
using UnityEngine;

namespace CQ2.Code.BehaviourTree {
	[TaskCategory("Cat Quest/Common")]
	[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
	public class EntityUnitsWithinDistance : EntityUnitsWithinBaseTask {
		public SharedFloat distance;
		/// <summary>
		/// Scales distance to give the radius; with defaults of 0 and 1 the radius is 0.
		/// </summary>
		public float multiplyDistance = 1;
		
		private List<GameEntity> _units = new List<GameEntity>();
		public override List<GameEntity> units => _units;
		
		private int mask;
		/// <summary>
		/// distance × multiplyDistance, computed once per start; for example, 3 × 1.5 gives a
		/// radius of 4.5.
		/// </summary>
		private float cachedDistance;

		public override void OnReset() {
			distance = 0f;
			multiplyDistance = 1f;
		}
		
		public override void OnStart() {
			var e = entity.Value;
			// Player-controlled entities target monster hitboxes; all others target player
			// hitboxes.
			mask = e.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
			cachedDistance = (distance.Value * multiplyDistance);
		}

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			_units.Clear();
			
			int hits;
			var results = Physics2DUtility.OverlapCircle(e.view.transform.position, cachedDistance, mask, out hits);
			for (var i = 0; i < hits; i++) {
				_units.Add(results[i].gameObject.GetEntityLink().entity as GameEntity);
			}
			
			// Failure whenever the circle holds no hostile hitbox.
			return _units.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

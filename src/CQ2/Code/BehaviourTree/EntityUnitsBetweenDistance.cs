/*
 * Conditional that collects hostile units whose hitboxes lie in the ring between minDistance and
 * maxDistance, for pick tasks to read through units. OnStart chooses which hitbox layer counts as
 * hostile, and each OnUpdate rebuilds the list: it adds every hit inside the outer circle, then
 * removes every hit inside the inner one. The task succeeds when at least one unit remains.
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
	public class EntityUnitsBetweenDistance : EntityUnitsWithinBaseTask {
		public SharedFloat minDistance;
		public SharedFloat maxDistance;

		/// <summary>
		/// Reused across ticks and cleared at the start of each OnUpdate, so readers see only the
		/// latest query.
		/// </summary>
		private List<GameEntity> _units = new List<GameEntity>();
		public override List<GameEntity> units => _units;
		
		private int mask;

		/// <summary>
		/// Defaults give a ring from 0 to 2; the floats become SharedFloat instances through the
		/// implicit conversion.
		/// </summary>
		public override void OnReset() {
			minDistance = 0f;
			maxDistance = 2f;
		}
		
		public override void OnStart() {
			var e = entity.Value;
			// Player-controlled entities look for monster hitboxes; all others look for player
			// hitboxes.
			mask = e.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
		}

		public override TaskStatus OnUpdate() {
			var e = entity.Value;
			_units.Clear();
			
			int hits;
			var results = Physics2DUtility.OverlapCircle(e.view.transform.position, maxDistance.Value, mask, out hits);
			for (var i = 0; i < hits; i++) {
				_units.Add(results[i].gameObject.GetEntityLink().entity as GameEntity);
			}

			// The inner circle is centred on position.value while the outer one uses the view
			// transform position. Example: with min 1 and max 3, a unit 0.5 away is added, then
			// removed.
			results = Physics2DUtility.OverlapCircle(e.position.value, minDistance.Value, mask, out hits);
			for (var i = 0; i < hits; i++) {
				_units.Remove(results[i].gameObject.GetEntityLink().entity as GameEntity);
			}
			
			// Success only when the ring contains at least one unit.
			return _units.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

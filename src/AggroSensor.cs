/*
 * Sets its owner entity's combat mode when an opposing unit enters a circular trigger sized to the
 * unit's aggro radius. Initialize must run before the trigger can fire, because the handler writes
 * to owner; TearDown detaches the handler and clears the owner.
 */
using System;
using Entitas.Unity;
using UnityEngine;

public class AggroSensor : MonoBehaviour {
	[SerializeField] GameTrigger trigger;

	GameEntity owner;
	bool initialized;

	Action<GameEntity> _triggerEnterDelegate;
	/// <summary>
	/// Caches one delegate so AddListener and RemoveListener get the same instance and no new
	/// delegate is allocated on each access.
	/// </summary>
	Action<GameEntity> TriggerEnterDelegate {
		get {
			if (_triggerEnterDelegate == null) {
				_triggerEnterDelegate = Trigger_OnTriggerEnter;
			}
			return _triggerEnterDelegate;
		}
	}

	public void Initialize(GameEntity entity) {
		owner = entity;

		// The trigger's collider must be a CircleCollider2D.
		CircleCollider2D col = trigger.collider as CircleCollider2D;
		col.radius = entity.unit.data.aggroRadius;

		if (entity.isPlayerControlled) {
			trigger.filterType = TriggerFilterEnum.Monster;
		}
		// Checked after the player test, so an entity carrying both flags ends up filtering for
		// players.
		if (entity.isMonster) {
			trigger.filterType = TriggerFilterEnum.Player;
		}

		trigger.OnTriggerEnter.AddListener(TriggerEnterDelegate);
		trigger.Activate();
	}

	public void TearDown() {
		trigger.Deactivate();
		trigger.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);

		owner = null;
	}

	public void Activate() {
		enabled = true;

		trigger.Activate();
	}

	public void Deactivate() {
		enabled = false;

		trigger.Deactivate();
	}

	void Trigger_OnTriggerEnter(GameEntity triggeringEntity) {
		owner.isInCombatMode = true;
	}
}

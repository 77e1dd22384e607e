/*
 * Tracks which opposing units are inside a unit's sensor circle and mirrors that on the combat
 * side: each entering unit is added to targets, and this unit is added to the sources of the
 * entered unit's SensedBy entity. Initialize creates the Sensor and SensedBy combat entities and
 * leaves the sensor inactive. Activate and Deactivate attach or detach the trigger handlers, and
 * Deactivate empties both lists. When the last target leaves, the unit drops out of combat mode.
 */
using System;
using System.Collections.Generic;
using Entitas.Unity;
using UnityEngine;

public class CombatSensor : MonoBehaviour {
	public List<GameEntity> targets = new List<GameEntity>();
	public List<GameEntity> sources = new List<GameEntity>();

	public GameEntity entity;
	public CombatEntity sensorEntity;
	public CombatEntity sensedByEntity;
	public GameTrigger trigger;

	Action<GameEntity> _triggerEnterDelegate;
	Action<GameEntity> _triggerExitDelegate;
	Action<GameEntity> TriggerEnterDelegate {
		get {
			if (_triggerEnterDelegate == null) {
				_triggerEnterDelegate = Trigger_OnTriggerEnter;
			}
			return _triggerEnterDelegate;
		}
	}
	Action<GameEntity> TriggerExitDelegate {
		get {
			if (_triggerExitDelegate == null) {
				_triggerExitDelegate = Trigger_OnTriggerExit;
			}
			return _triggerExitDelegate;
		}
	}

	public void Initialize(GameEntity e) {
		entity = e;

		CircleCollider2D col = trigger.collider as CircleCollider2D;
		col.radius = entity.unit.data.sensorRadius;

		if (entity.isPlayerControlled) {
			trigger.filterType = TriggerFilterEnum.Monster;
		}
		if (entity.isMonster) {
			trigger.filterType = TriggerFilterEnum.Player;
		}

		// Create our two combat entities.
		sensorEntity = Contexts.sharedInstance.combat.CreateSensor(entity, ref targets);
		sensedByEntity = Contexts.sharedInstance.combat.CreateSensedBy(entity, ref sources);

		Deactivate();
	}

	public void TearDown() {
		Deactivate();

		sensorEntity.Destroy();
		sensedByEntity.Destroy();

		entity = null;
	}

	public void Activate() {
		// Guarded by enabled so repeated calls never attach the handlers twice.
		if (!enabled) {
			enabled = true;
			trigger.OnTriggerEnter.AddListener(TriggerEnterDelegate);
			trigger.OnTriggerExit.AddListener(TriggerExitDelegate);
			trigger.Activate();
		}
	}

	public void Deactivate() {
		if (enabled) {
			enabled = false;
			trigger.Deactivate();
			trigger.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
			trigger.OnTriggerExit.RemoveListener(TriggerExitDelegate);
			sources.Clear();
			targets.Clear();
		}
	}

	void Trigger_OnTriggerEnter(GameEntity e) {
		// The entered unit must have its own SensedBy combat entity, which is found through the
		// primary index keyed by that unit.
		Contexts.sharedInstance.combat.GetEntityWithSensedBy(e).sensedBy.sources.Add(entity);
		targets.Add(e);
	}

	void Trigger_OnTriggerExit(GameEntity e) {
		Contexts.sharedInstance.combat.GetEntityWithSensedBy(e).sensedBy.sources.Remove(entity);
		targets.Remove(e);

		if (targets.Count == 0) {
			entity.isInCombatMode = false;
		}
	}
}

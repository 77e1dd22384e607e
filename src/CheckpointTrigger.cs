/*
 * Player-only checkpoint trigger that creates one trigger entity in the game context when an
 * allowed player enters, and removes it when the players leave. It listens to the base
 * GameTrigger's enter and exit events while enabled, and stops listening when disabled. The
 * CannotTriggerPortal unit flag is a one-shot mark. On enter it is cleared and that entry is
 * ignored. On exit it is cleared but the exit is still handled. In single player only player 0
 * matters, and in other modes any filtered entity does.
 */
using CatQuest.Data;
using System;
using UnityEngine;

public class CheckpointTrigger : GameTrigger
{
    public TriggerID triggerID;
    public Transform p1SpawnPoint;
	public Transform p2SpawnPoint;

	/// <summary>
	/// Created once and cached, so AddListener and RemoveListener always receive the same delegate
	/// instance.
	/// </summary>
	Action<GameEntity> _triggerEnterDelegate;
	Action<GameEntity> TriggerEnterDelegate
	{
		get
		{
			_triggerEnterDelegate = _triggerEnterDelegate ?? CheckpointTrigger_OnTriggerEnter;
			return _triggerEnterDelegate;
		}
	}

	Action<GameEntity> _triggerExitDelegate;
	Action<GameEntity> TriggerExitDelegate
	{
		get
		{
			_triggerExitDelegate = _triggerExitDelegate ?? CheckpointTrigger_OnTriggerExit;
			return _triggerExitDelegate;
		}
	}

	public override void OnAwake()
	{
		collider.gameObject.layer = Constants.Layer.Trigger;
	}

	/// <summary>
	/// The filter is set before subscribing, so the base class only reports player entities to
	/// these handlers.
	/// </summary>
	void OnEnable()
	{
		filterType = TriggerFilterEnum.Player;
		OnTriggerEnter.AddListener(TriggerEnterDelegate);
		OnTriggerExit.AddListener(TriggerExitDelegate);
	}

	void OnDisable()
	{
		// Cleared so a later re-enable doesn't start with entities recorded before the disable.
		triggeringEntities.Clear();
		OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
		OnTriggerExit.RemoveListener(TriggerExitDelegate);
	}

	void CheckpointTrigger_OnTriggerEnter(GameEntity obj)
	{
		if (!enabled)
		{
			return;
		}

		// A flagged entity uses up its flag on this entry and does not activate the checkpoint.
		if (Utils.HasUnitFlag(obj.unitFlags.value, UnitFlags.CannotTriggerPortal))
		{
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
			return;
		}

		bool p1ControlledEnter = false;
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
		{
			// In single player only the controlled player with id 0 can activate the checkpoint.
			p1ControlledEnter = obj.isPlayerControlled && obj.playerId.value == 0;
		}
		else
		{
			p1ControlledEnter = true;
		}

		if (p1ControlledEnter)
		{
			// The lookup keeps at most one trigger entity per checkpoint, so re-entering while it
			// exists does nothing.
			GameEntity portal = Contexts.sharedInstance.game.GetEntityWithTrigger(this);
			if (portal == null)
			{
				Contexts.sharedInstance.game.CreateTrigger(this);
			}
			else
			{
				return;
			}
		}
	}

	void CheckpointTrigger_OnTriggerExit(GameEntity obj)
	{
		if (!enabled)
		{
			return;
		}

		if (Utils.HasUnitFlag(obj.unitFlags.value, UnitFlags.CannotTriggerPortal))
		{
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
		}

		bool p1ControlledLeave = false;
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
		{
			// In single player, the checkpoint counts as left only once player 0's entity is no
			// longer in the set, so other entities leaving don't matter.
			p1ControlledLeave = !triggeringEntities.Contains(Contexts.sharedInstance.game.GetEntityWithPlayerId(0));
		}
		else
		{
			// In other modes, the checkpoint counts as left only when no filtered entity remains
			// inside.
			p1ControlledLeave = triggeringEntities.Count == 0;
		}

		if (p1ControlledLeave)
		{
			GameEntity portal = Contexts.sharedInstance.game.GetEntityWithTrigger(this);
			if (portal != null)
			{
				Contexts.sharedInstance.game.RemoveTrigger(this);
			}
			else
			{
				return;
			}
		}
	}
}

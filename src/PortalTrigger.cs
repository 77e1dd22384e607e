/*
 * Puts its collider on the trigger layer, lets only players set it off, and turns player presence
 * into a trigger entity in the game context. Entering creates that entity for this portal if none
 * exists, and leaving removes it once the exit rule for the current game mode holds. Listeners are
 * attached on enable and detached on disable, which also empties the list of entities inside.
 * Interact lets other code fire the OnInteract relay.
 */
using UnityEngine;
using CatQuest;
using CatQuest.Data;

using Sigtrap.Relays;
using System;

public class PortalTrigger : GameTrigger
{
    public bool isExitPortal;
    public bool useEntryPortalForExit;
    public PortalID portalID;
    public PortalID destinationPortalID;
    public SceneData destinationScene;
    public Transform p1SpawnPoint;
    public Transform p2SpawnPoint;

    public Relay OnInteract = new Relay();

    private Action<GameEntity> _triggerEnterDelegate;
    /// <summary>
    /// The delegate is cached, so adding and removing listeners reuses one instance instead of
    /// building a new delegate each time.
    /// </summary>
    private Action<GameEntity> TriggerEnterDelegate
    {
        get
        {
            if (_triggerEnterDelegate == null)
                _triggerEnterDelegate = PortalTrigger_OnTriggerEnter;

            return _triggerEnterDelegate;
        }
    }

    private Action<GameEntity> _triggerExitDelegate;
    private Action<GameEntity> TriggerExitDelegate
    {
        get
        {
            if (_triggerExitDelegate == null)
                _triggerExitDelegate = PortalTrigger_OnTriggerExit;

            return _triggerExitDelegate;
        }
    }

    public override void OnAwake()
    {
        collider.gameObject.layer = Constants.Layer.Trigger;
    }
    private void OnEnable()
    {
        filterType = TriggerFilterEnum.Player;
        OnTriggerEnter.AddListener(TriggerEnterDelegate);
        OnTriggerExit.AddListener(TriggerExitDelegate);
    }

    private void OnDisable()
    {
        // The list is emptied so that entities inside when the portal was disabled are not counted
        // after it is enabled again.
        triggeringEntities.Clear();
        OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
        OnTriggerExit.RemoveListener(TriggerExitDelegate);
    }

    void PortalTrigger_OnTriggerEnter(GameEntity obj)
    {
        if (!enabled)
            return;
        // An entity carrying CannotTriggerPortal is ignored for this one entry and the flag is
        // cleared, so its next entry counts.
        if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
        {
            obj.unitFlags.value &= (~UnitFlags.CannotTriggerPortal);
            return;
        }

        bool onTriggerEnter = false;
        
        // In single-player mode only player 0 opens the portal; in other modes any entity the player
        // filter lets through does.
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
            onTriggerEnter = obj.isPlayerControlled && obj.playerId.value == 0;
        else
            onTriggerEnter = true;
        
        if (onTriggerEnter)
        {
            GameEntity gameEntity = Contexts.sharedInstance.game.GetEntityWithTrigger(this);
            // Checking first keeps one trigger entity per portal even when several players enter.
            if (gameEntity == null)
                Contexts.sharedInstance.game.CreateTrigger(this);
        }
    }

    void PortalTrigger_OnTriggerExit(GameEntity obj)
    {
        if (!enabled)
            return;
        // The flag is cleared on exit too, but unlike on entry the exit rule is still evaluated
        // afterwards.
        if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
        {
            obj.unitFlags.value &= (~UnitFlags.CannotTriggerPortal);
        }

        bool onTriggerExit = false;

        // Single-player mode closes once player 0 has left; other modes wait until every triggering
        // entity has left.
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
            onTriggerExit = !triggeringEntities.Contains(Contexts.sharedInstance.game.GetEntityWithPlayerId(0));
        else
            onTriggerExit = triggeringEntities.Count == 0;

        if (onTriggerExit)
        {
            GameEntity gameEntity = Contexts.sharedInstance.game.GetEntityWithTrigger(this);
            if (gameEntity != null)
                Contexts.sharedInstance.game.RemoveTrigger(this);
        }
    }

    public void Interact()
    {
        OnInteract.Dispatch();
    }
}

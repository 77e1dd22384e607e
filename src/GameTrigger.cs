/*
 * Turns a 2D collider into a trigger volume that tracks which game entities are inside it and
 * announces each entry and exit through two relays. Awake forces the collider into trigger mode
 * and then calls the overridable OnAwake hook. A contact, from either a trigger or a collision
 * callback, is mapped to its entity, checked with the overridable Filter, recorded in
 * triggeringEntities, and then dispatched. When a key is required, Start may subscribe to that
 * key's obtained and obtained-removed events, and OnDestroy undoes the subscription. Start and
 * each key change swap which of the two quest objects is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;

[ExecuteInEditMode]
[RequireComponent(typeof(Collider2D))]
public class GameTrigger : MonoBehaviour, IObtainedListener, IObtainedRemovedListener
{
    /// <summary>
    /// Chooses which entities Filter accepts; None, and any value not listed in the switch, accept
    /// every non-null entity.
    /// </summary>
    public TriggerFilterEnum filterType;

    public Relay<GameEntity> OnTriggerEnter = new Relay<GameEntity>();
    public Relay<GameEntity> OnTriggerExit = new Relay<GameEntity>();

    /// <summary>
    /// Holds each entity currently inside that passed Filter; a second enter for the same entity
    /// adds nothing to the set, though the enter relay still fires again.
    /// </summary>
    public HashSet<GameEntity> triggeringEntities = new HashSet<GameEntity>();

    public Collider2D collider;

    public CatQuest.Data.KeyID requiredKey;
    public QuestObject unlockedQuestObject;
    public QuestObject lockedQuestObject;

    /// <summary>
    /// Set only when Start registered key listeners, so OnDestroy removes them only in that case.
    /// </summary>
    bool areKeyListenersAdded;

    void Awake()
    {
        collider            = GetComponent<Collider2D>();
        collider.isTrigger  = true;
        
        areKeyListenersAdded = false;

        OnAwake();
    }

    void Start()
    {
        if (requiredKey != null)
        {
            var portalTrigger  = this as PortalTrigger;
            var chestTrigger   = this as ChestTrigger;
            var interactable   = this as Interactable;
            var tintTrigger    = this as TintTrigger;
        
            // Only these four trigger kinds subscribe to key changes; for any other subclass the
            // lock state is evaluated once in Start and not updated afterwards.
            if (portalTrigger != null || chestTrigger != null || interactable != null || tintTrigger != null)
            {
                var keyEntity           = Contexts.sharedInstance.gameState.GetEntityWithKeyID(requiredKey);
                keyEntity.AddObtainedListener(this);
                keyEntity.AddObtainedRemovedListener(this);
                areKeyListenersAdded    = true;
            }
        }

        CheckIfTriggerIsUnlocked();
    }

    void OnDestroy()
    {
        if (areKeyListenersAdded)
        {
            var keyEntity           = Contexts.sharedInstance.gameState.GetEntityWithKeyID(requiredKey);
            keyEntity.RemoveObtainedListener(this, removeComponentWhenEmpty:true);
            keyEntity.RemoveObtainedRemovedListener(this, removeComponentWhenEmpty:true);
            areKeyListenersAdded    = false;
        }
    }

    public virtual void OnAwake () { }
    /// <summary>
    /// A null entity is always rejected before filterType is read; Unit accepts an entity that is
    /// player-controlled, an NPC or a monster.
    /// </summary>
    public virtual bool Filter(GameEntity e)
    {
        if(e == null) 
            return false;

        switch (filterType)
        {
            case TriggerFilterEnum.Player:
                return e.isPlayerControlled;
            case TriggerFilterEnum.NPC:
                return e.isNPC;
            case TriggerFilterEnum.Monster:
                return e.isMonster;
            case TriggerFilterEnum.Unit:
                return e.isPlayerControlled || e.isNPC || e.isMonster;
            case TriggerFilterEnum.None:
            default:
                return true;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The entity comes from the UnitViewController on the collider's object or a parent, so
        // colliders on child parts of a unit resolve to the same entity.
        GameEntity triggeringEntity = collision.GetComponentInParent<UnitViewController>().entity;
        if (!Filter(triggeringEntity))
            return;

        triggeringEntities.Add(triggeringEntity);
        
        OnTriggerEnter.Dispatch(triggeringEntity);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        GameEntity triggeringEntity = collision.GetComponentInParent<UnitViewController>().entity;
        if (!Filter(triggeringEntity))
            return;

        triggeringEntities.Remove(triggeringEntity);

        OnTriggerExit.Dispatch(triggeringEntity);
    }

    /// <summary>
    /// Collision callbacks are routed through the trigger handlers, so both kinds of contact share
    /// one Filter, set and relay path.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        OnTriggerEnter2D(collision.collider);
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        OnTriggerExit2D(collision.collider);
    }

    public void Activate()
    {
        collider.enabled = true;
    }

    public void Deactivate()
    {
        // Clears the set without dispatching OnTriggerExit, so listeners get no exit event for
        // entities that were inside when it was deactivated.
        collider.enabled = false;
        Reset();
    }

    public void Reset()
    {
        triggeringEntities.Clear();
    }

    void CheckIfTriggerIsUnlocked()
    {
        // Exactly one of the two quest objects is shown, each fading in or out over half a
        // second.
        if (ScriptingUtils.IsTriggerUnlocked(this))
        {
            if (lockedQuestObject  != null) lockedQuestObject.Hide(ticks: 1, interval: .5f);
            if (unlockedQuestObject != null) unlockedQuestObject.Show(ticks: 1, interval: .5f);
        }
        else
        {
            if (lockedQuestObject  != null) lockedQuestObject.Show(ticks: 1, interval: .5f);
            if (unlockedQuestObject != null) unlockedQuestObject.Hide(ticks: 1, interval: .5f);
        }
    }

    public virtual void OnObtained(GameStateEntity entity)
    {
        CheckIfTriggerIsUnlocked();
    }

    public virtual void OnObtainedRemoved(GameStateEntity entity)
    {
        CheckIfTriggerIsUnlocked();
    }
}

/*
 * Provides a trigger area for quest logic. Its child colliders are forced onto the trigger layer
 * and stay disabled until Activate is called. While it is active, it tracks player-controlled
 * entities inside it and relays each enter and exit to listeners.
 */
using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using Sigtrap.Relays;
using UnityEngine;

public class QuestBeacon : MonoBehaviour
{
    public Transform trackerTransform;

    public Relay<GameEntity> OnBeaconEnter = new Relay<GameEntity>();
    public Relay<GameEntity> OnBeaconExit = new Relay<GameEntity>();
    
    /// <summary>
    /// Holds each entity at most once, because entries are checked before being added.
    /// </summary>
    public List<GameEntity> triggeringEntities = new List<GameEntity>(2);

    private Collider2D[] _colliders;

    public Collider2D[] colliders
    {
        get
        {
            // The lookup is done once and includes inactive children, so Awake, Activate and
            // Deactivate all act on the same colliders.
            if (_colliders == null)
            {
                _colliders = GetComponentsInChildren<Collider2D>(true);
            }

            return _colliders;
        }
    }


    private void Awake()
    {
        foreach (Collider2D c in colliders)
        {
            c.gameObject.layer = Constants.Layer.Trigger;
            c.isTrigger = true;
            c.enabled = false;
        }
    }

    public void Activate()
    {
        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }
    }

    public void Deactivate()
    {
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        var te = collision.GetComponentInParent<UnitViewController>().entity;
        // Entities that are not player-controlled are ignored, so they are never tracked or
        // relayed.
        if (!te.isPlayerControlled) return;
        if (!triggeringEntities.Contains(te)) triggeringEntities.Add(te);
        // The event fires on every enter, even when the entity is already in the list.
        OnBeaconEnter.Dispatch(te);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        var te = collision.GetComponentInParent<UnitViewController>().entity;
        if (!te.isPlayerControlled) return;
        triggeringEntities.Remove(te);
        OnBeaconExit.Dispatch(te);
    }
}

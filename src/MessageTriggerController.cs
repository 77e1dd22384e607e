/*
 * Enables a child PlayMaker state machine only while something is inside a child Interactable's
 * trigger. The enter and exit handlers both set it from the current count of triggering entities
 * rather than toggling it. As a result, overlapping occupants keep it on until the last one
 * leaves. Enabling and disabling this component add or remove the listeners and switch the state
 * machine off.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

public class MessageTriggerController : MonoBehaviour
{
    PlayMakerFSM fsm;
    Interactable interactable;

    void Awake()
    {
        fsm = GetComponentInChildren<PlayMakerFSM>();
        interactable = GetComponentInChildren<Interactable>();
    }

    void OnEnable()
    {
        interactable.OnTriggerEnter.AddListener(TriggerEnterDelegate);
        interactable.OnTriggerExit.AddListener(TriggerExitDelegate);
        fsm.enabled = false;
    }

    void OnDisable()
    {
        interactable.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
        interactable.OnTriggerExit.RemoveListener(TriggerExitDelegate);
        fsm.enabled = false;
    }

    /// <summary>
    /// The delegate is cached so RemoveListener receives the same instance that AddListener
    /// registered.
    /// </summary>
    Action<GameEntity> _triggerEnterDelegate;

    Action<GameEntity> TriggerEnterDelegate
    {
        get
        {
            if (_triggerEnterDelegate == null)
            {
                _triggerEnterDelegate = interactable_OnTriggerEnter;
            }

            return _triggerEnterDelegate;
        }
    }

    Action<GameEntity> _triggerExitDelegate;

    Action<GameEntity> TriggerExitDelegate
    {
        get
        {
            if (_triggerExitDelegate == null)
            {
                _triggerExitDelegate = interactable_OnTriggerExit;
            }

            return _triggerExitDelegate;
        }
    }

    void interactable_OnTriggerEnter(GameEntity triggeringEntity)
    {
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }

    void interactable_OnTriggerExit(GameEntity triggeringEntity)
    {
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }
}

/*
 * Shows a glow on a tablet until the player owns the spell stored in the PlayMaker FSM's SpellData
 * variable, then fades the glow out. While that spell is missing, the component listens for
 * changes to the game state's attained-spells list and hides the glow once the spell appears. The
 * FSM stays disabled except while the child Interactable reports entities inside its trigger.
 */
using System;
using System.Collections.Generic;
using CatQuest.Data;
using CatQuest.Helpers;
using DG.Tweening;
using Entitas;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AncientTabletController : MonoBehaviour, ISpellsAttainedListListener
{
    [SerializeField] private AncientTabletView view;
    
    private Interactable interactable;
    public PlayMakerFSM fsm { get; private set; }
    private SpellData spellData;
    
    private GameStateContext gameStateContext;
    
    /// <summary>
    /// Cached on first use so OnEnable and OnDisable reuse one delegate object instead of
    /// allocating a new one each time.
    /// </summary>
    private System.Action<GameEntity> _triggerEnterDelegate;
    private System.Action<GameEntity> _triggerExitDelegate;
    
    private System.Action<GameEntity> TriggerEnterDelegate
    {
        get
        {
            if (_triggerEnterDelegate == null)
                _triggerEnterDelegate = interactable_OnTriggerEnter;
            return _triggerEnterDelegate;
        }
    }
    
    private System.Action<GameEntity> TriggerExitDelegate
    {
        get
        {
            if (_triggerExitDelegate == null)
                _triggerExitDelegate = interactable_OnTriggerExit;
            return _triggerExitDelegate;
        }
    }    

    private void Awake()
    {
        fsm = GetComponent<PlayMakerFSM>();
        interactable = GetComponentInChildren<Interactable>();

        // Read once in Awake. OnEnable and OnSpellsAttainedList both compare the game state
        // against this value.
        spellData = fsm.FsmVariables.GetFsmObject("SpellData").RawValue as SpellData;
        
        gameStateContext = Contexts.sharedInstance.gameState;
    }

    private void Start()
    {
        view.UpdateView();
    }

    private void OnEnable()
    {
        if (!Contexts.sharedInstance.gameState.HasSpell(spellData))
        {
            view.Show();
            
            // Cleared first so that enabling the component again does not register the listener a
            // second time.
            RemoveListener();
            gameStateContext.spellsAttainedListEntity.AddSpellsAttainedListListener(this);
        }
        else 
            interactable.Deactivate();
        
        // Disabled here whatever the spell state is. Only the trigger handlers below turn it back
        // on.
        fsm.enabled = false;
        
        interactable.OnTriggerEnter.AddListener(TriggerEnterDelegate);
        interactable.OnTriggerExit.AddListener(TriggerExitDelegate);
    }

    private void OnDisable()
    {
        RemoveListener();
        fsm.enabled = false;
        
        interactable.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
        interactable.OnTriggerExit.RemoveListener(TriggerExitDelegate);
    }

    public void OnSpellsAttainedList(GameStateEntity entity, List<SpellAttained> value)
    {
        // Runs on every change to the list, so this check picks out the tablet's own spell.
        if (Contexts.sharedInstance.gameState.HasSpell(spellData))
        {
            view.Hide(0.5f);
            RemoveListener();
        }
    }
    
    private void RemoveListener()
    {
        if (gameStateContext.spellsAttainedListEntity.hasSpellsAttainedListListener)
            gameStateContext.spellsAttainedListEntity.RemoveSpellsAttainedListListener(this);
    }
    
    public void CheckDungeonComplete()
    {
        FindObjectOfType<SceneController>().CheckDungeonComplete();
    }
    
    private void interactable_OnTriggerEnter(GameEntity triggeringEntity)
    {
        // Both handlers recompute from the current count instead of toggling. With two entities
        // inside and one leaving, a count of 1 keeps the FSM running.
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }
    
    private void interactable_OnTriggerExit(GameEntity triggeringEntity)
    {
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }
}

/*
 * Drives a PlayMaker FSM from scene transitions. On enable, it subscribes to the four transition
 * events of the framework's scene transition entity. Each handler unsubscribes itself and then
 * jumps the FSM to the matching state, so each event moves the FSM at most once per enable.
 * Disabling removes the four subscriptions again.
 */
using DG.DemiLib;
using HutongGames.PlayMaker;
using UnityEngine;

[RequireComponent(typeof(PlayMakerFSM))]
public class ScriptController : MonoBehaviour, ITransitionEnterStartedListener, ITransitionEnterEndedListener, ITransitionExitStartedListener, ITransitionExitEndedListener
{
    public PlayMakerFSM fsm;

    private void Awake()
    {
        fsm = GetComponent<PlayMakerFSM>();
    }

    private void OnEnable()
    {
        Debug.LogFormat("ScriptController enabled!");

        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
    }
    
    private void OnDisable()
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this);
    }

    public void OnTransitionEnterStarted(FrameworkEntity entity)
    {
        // Unsubscribing before SetState means a repeat of this event in the same enable leaves the
        // FSM in whatever state its script has since reached.
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterStartedListener(this);
        // These names must match the FSM's states exactly: OnSceneEnterStarted, OnSceneEnterEnded,
        // OnSceneExitStarted and OnSceneExitEnded.
        fsm.SetState("OnSceneEnterStarted");
    }

    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this);
        fsm.SetState("OnSceneEnterEnded");
    }

    public void OnTransitionExitStarted(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitStartedListener(this);
        fsm.SetState("OnSceneExitStarted");
    }

    public void OnTransitionExitEnded(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this);
        fsm.SetState("OnSceneExitEnded");
    }
}

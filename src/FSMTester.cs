/*
 * Debug helper that drives a PlayMaker FSM by hand. Awake subscribes to state changes and disables
 * the component. After that, DoStart, DoSendEvent, DoSetState and DoStop start, advance, jump and
 * stop the FSM, and every transition is logged.
 */
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

public class FSMTester : MonoBehaviour
{
    public PlayMakerFSM fsm;
    public string       eventName = "FINISHED";

    private void Awake()
    {
        fsm.Fsm.StateChanged += Fsm_StateChanged;
        // With the component disabled, the FSM is driven only through the Do methods.
        fsm.enabled = false;
    }

    private void Fsm_StateChanged(FsmState obj)
    {
        Debug.LogFormat("QuestStateChange\nPreviousActiveState {0}\nActiveState {1}",
                        fsm.Fsm.PreviousActiveState,
                        fsm.Fsm.ActiveState);

        // PreviousActiveState is null on the first entry after a start, including after DoStop has
        // cleared it.
        if (fsm.Fsm.PreviousActiveState != null)
        {
            Debug.LogFormat("Quest State Changed {0} -> {1}",
                            fsm.Fsm.PreviousActiveState.Name,
                            fsm.Fsm.ActiveState.Name);
        }
        else
        {
            Debug.LogFormat("Quest State First State {0}",
                            fsm.Fsm.ActiveState.Name);
        }
    }

    void DoSetState(string stateName)
    {
        fsm.SetState(stateName);
    }

    void DoSendEvent()
    {
        fsm.SendEvent(eventName);
    }

    void DoStart()
    {
        Debug.Log(fsm.Fsm.ActiveState);
        fsm.Fsm.Start();
    }

    void DoStop()
    {
        fsm.Fsm.Stop();
        // Reflection clears the private previousActiveState field, so the next start logs as a
        // first state.
        fsm.Fsm.GetType()
           .GetField("previousActiveState", BindingFlags.Instance | BindingFlags.NonPublic)
           .SetValue(fsm.Fsm, null);
    }
}

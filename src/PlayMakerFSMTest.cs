/*
 * Starts and stops a PlayMaker FSM by hand, subscribing a logger that prints the previous and new
 * state names on each state change while it runs.
 */
using UnityEngine;

public class PlayMakerFSMTest : MonoBehaviour
{
    public PlayMakerFSM fsm;

    void StartFSM()
    {
        fsm.Fsm.Start();
        fsm.enabled = true;
        fsm.Fsm.StateChanged += Fsm_StateChanged;
    }

    void EndFSM()
    {
        fsm.Fsm.RestartOnEnable = true;
        fsm.Fsm.Stop();
        fsm.Fsm.RestartOnEnable = false;
        fsm.enabled = false;
        fsm.Fsm.StateChanged -= Fsm_StateChanged;
    }

    void Fsm_StateChanged(HutongGames.PlayMaker.FsmState obj)
    {
        Debug.LogFormat("Quest State Changed {0} -> {1}", fsm.Fsm.PreviousActiveState.Name, obj.Name);
    }
}

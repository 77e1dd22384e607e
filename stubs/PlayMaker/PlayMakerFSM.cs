// Stand-in for PlayMaker (headless): the component that hosts an FSM on a GameObject.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// While enabled, the FSM is ticked once a frame after Update (unless Fsm.ManualUpdate is set);
/// the first tick starts it. Disabling pauses it, or stops it when Fsm.RestartOnEnable is set.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    static readonly List<PlayMakerFSM> enabledFsms = new List<PlayMakerFSM>();

    static PlayMakerFSM()
    {
        EngineLoop.AfterUpdate += UpdateAll;
    }

    Fsm fsm;

    /// <summary>An FSM copied over by Instantiate from another component is replaced by its own copy.</summary>
    public Fsm Fsm
    {
        get
        {
            if (fsm == null)
                fsm = new Fsm(this);
            else if (!ReferenceEquals(fsm.Owner, this))
                fsm = fsm.Clone(this);
            return fsm;
        }
    }

    public FsmVariables FsmVariables { get { return Fsm.Variables; } }

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    public void SetState(string stateName)
    {
        Fsm.SetState(stateName);
    }

    void OnEnable()
    {
        enabledFsms.Add(this);
    }

    void OnDisable()
    {
        enabledFsms.Remove(this);
        if (Fsm.RestartOnEnable)
            Fsm.Stop();
    }

    /// <summary>An exception is logged and the other FSMs still run, as with the engine's own messages.</summary>
    static void UpdateAll()
    {
        foreach (var component in enabledFsms.ToArray())
        {
            if (!enabledFsms.Contains(component) || component.Fsm.ManualUpdate)
                continue;
            try
            {
                component.Fsm.Update();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e, component);
            }
        }
    }
}

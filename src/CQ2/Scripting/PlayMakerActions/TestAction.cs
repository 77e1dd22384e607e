/*
 * PlayMaker action that logs the Awake, Event, OnEnter, OnExit and Reset callbacks with the owning
 * state's name, showing the order they arrive in. Init only defers to the base and OnUpdate does
 * nothing.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TestAction : FsmStateAction
    {
        public override void Awake()
        {
            LogMessage("Awake");
        }

        public override void Init(FsmState state)
        {
            base.Init(state);
        }

        public override bool Event(FsmEvent fsmEvent)
        {
            LogMessage("Event");
            return base.Event(fsmEvent);
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnter()
        {
            LogMessage("OnEnter");
        }

        public override void OnExit()
        {
            LogMessage("OnExit");
        }

        public override void Reset()
        {
            LogMessage("Reset");
        }

        private void LogMessage(string message)
        {
            // Callbacks that arrive while State is null are dropped without logging.
            if (State != null)
            {
                Debug.LogFormat("{0}: {1}", State.Name, message);
            }
        }
    }
}

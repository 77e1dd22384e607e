// Stand-in for PlayMaker (headless): the state machine, its states and events.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        static readonly Dictionary<string, FsmEvent> events = new Dictionary<string, FsmEvent>();

        FsmEvent(string name) { Name = name; }

        public string Name { get; }

        /// <summary>Sent by the FSM when every action of the active state has finished.</summary>
        public static FsmEvent Finished { get { return GetFsmEvent("FINISHED"); } }

        /// <summary>One shared event per name.</summary>
        public static FsmEvent GetFsmEvent(string name)
        {
            FsmEvent fsmEvent;
            if (!events.TryGetValue(name, out fsmEvent))
            {
                fsmEvent = new FsmEvent(name);
                events.Add(name, fsmEvent);
            }
            return fsmEvent;
        }

        public override string ToString() { return Name; }
    }

    public class FsmState
    {
        readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

        internal FsmState(Fsm fsm, string name, FsmStateAction[] actions)
        {
            Fsm = fsm;
            Name = name;
            Actions = actions;
        }

        public Fsm Fsm { get; }
        public string Name { get; }
        public FsmStateAction[] Actions { get; }

        /// <summary>Host side: the event named eventName moves the FSM to the state toState.</summary>
        public FsmState AddTransition(string eventName, string toState)
        {
            transitions[eventName] = toState;
            return this;
        }

        internal string GetTransition(FsmEvent fsmEvent)
        {
            string toState;
            return transitions.TryGetValue(fsmEvent.Name, out toState) ? toState : null;
        }

        internal void CopyTransitions(FsmState from)
        {
            foreach (var pair in from.transitions)
                transitions[pair.Key] = pair.Value;
        }

        public override string ToString() { return Name; }
    }

    /// <summary>
    /// A state machine. The states and transitions are what a scene would hold; the host builds
    /// them with AddState and FsmState.AddTransition. The FSM starts in StartState on its first
    /// Update (or Start), and an event switches state through the active state's transitions.
    /// </summary>
    public class Fsm
    {
        readonly List<FsmState> states = new List<FsmState>();
        FsmState activeState;
        FsmState previousActiveState;
        int entries;
        bool started;
        bool finishedSent;

        public Fsm()
        {
        }

        internal Fsm(PlayMakerFSM owner)
        {
            Owner = owner;
        }

        internal PlayMakerFSM Owner { get; }

        public UnityEngine.GameObject GameObject { get { return Owner != null ? Owner.gameObject : null; } }
        public FsmVariables Variables { get; } = new FsmVariables();
        public string StartState { get; set; }
        public bool RestartOnEnable { get; set; }
        /// <summary>When set, the frame loop leaves the FSM alone and its owner calls Update.</summary>
        public bool ManualUpdate { get; set; }
        public FsmState ActiveState { get { return activeState; } }
        public FsmState PreviousActiveState { get { return previousActiveState; } }

        public event Action<FsmState> StateChanged;

        /// <summary>
        /// Host side: adds a state holding the actions, in order. The first state added is the
        /// start state unless StartState is set. Fsm* fields left null get a variable, as the
        /// saved FSM data would give them.
        /// </summary>
        public FsmState AddState(string name, params FsmStateAction[] actions)
        {
            var state = new FsmState(this, name, actions);
            states.Add(state);
            if (StartState == null)
                StartState = name;

            foreach (var action in actions)
            {
                foreach (var field in VariableFields(action))
                {
                    if (field.GetValue(action) == null)
                        field.SetValue(action, Activator.CreateInstance(field.FieldType));
                }
                action.Init(state);
                action.Awake();
            }
            return state;
        }

        static IEnumerable<FieldInfo> VariableFields(FsmStateAction action)
        {
            foreach (var field in action.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (typeof(NamedVariable).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    yield return field;
            }
        }

        /// <summary>
        /// A copy for an instantiated PlayMakerFSM: states, transitions, variables and actions are
        /// copied, and action fields keep pointing at the copy's variables.
        /// </summary>
        internal Fsm Clone(PlayMakerFSM owner)
        {
            var copy = new Fsm(owner) { StartState = StartState, RestartOnEnable = RestartOnEnable, ManualUpdate = ManualUpdate };
            var map = Variables.CopyInto(copy.Variables);
            foreach (var state in states)
            {
                var actions = Array.ConvertAll(state.Actions, action =>
                {
                    var actionCopy = action.Clone();
                    foreach (var field in VariableFields(actionCopy))
                    {
                        var variable = (NamedVariable)field.GetValue(actionCopy);
                        NamedVariable mapped;
                        if (variable != null)
                            field.SetValue(actionCopy, map.TryGetValue(variable, out mapped) ? mapped : variable.Clone());
                    }
                    return actionCopy;
                });
                copy.AddState(state.Name, actions).CopyTransitions(state);
            }
            return copy;
        }

        public FsmState GetState(string name)
        {
            return states.Find(s => s.Name == name);
        }

        public void Start()
        {
            if (started)
                return;
            started = true;
            var start = GetState(StartState);
            if (start != null)
                SwitchState(start);
        }

        /// <summary>Exits the active state; the next Start begins again at StartState.</summary>
        public void Stop()
        {
            var state = activeState;
            activeState = null;
            started = false;
            entries++;
            if (state != null)
            {
                foreach (var action in state.Actions)
                    action.OnExit();
            }
        }

        /// <summary>One tick: starts the FSM if needed, else runs OnUpdate of the unfinished actions.</summary>
        public void Update()
        {
            if (!started)
            {
                Start();
                return;
            }
            var state = activeState;
            if (state == null)
                return;
            int entry = entries;
            foreach (var action in state.Actions)
            {
                if (action.Finished)
                    continue;
                action.OnUpdate();
                if (entries != entry)
                    return;
            }
            CheckFinished(state);
        }

        public void Event(FsmEvent fsmEvent)
        {
            var state = activeState;
            if (fsmEvent == null || state == null)
                return;
            int entry = entries;
            foreach (var action in state.Actions)
            {
                if (action.Event(fsmEvent) || entries != entry)
                    return;
            }
            var toState = GetState(state.GetTransition(fsmEvent));
            if (toState != null)
                SwitchState(toState);
        }

        internal void Event(string eventName)
        {
            Event(FsmEvent.GetFsmEvent(eventName));
        }

        internal void SetState(string name)
        {
            var state = GetState(name);
            if (state != null)
                SwitchState(state);
        }

        void SwitchState(FsmState state)
        {
            var from = activeState;
            if (from != null)
            {
                foreach (var action in from.Actions)
                    action.OnExit();
                previousActiveState = from;
            }

            started = true;
            activeState = state;
            finishedSent = false;
            int entry = ++entries;
            StateChanged?.Invoke(state);
            if (entries != entry)
                return;

            foreach (var action in state.Actions)
                action.Finished = false;
            foreach (var action in state.Actions)
            {
                action.Entered = true;
                action.OnEnter();
                if (entries != entry)
                    return;
            }
            CheckFinished(state);
        }

        void CheckFinished(FsmState state)
        {
            if (finishedSent)
                return;
            foreach (var action in state.Actions)
            {
                if (!action.Finished)
                    return;
            }
            finishedSent = true;
            Event(FsmEvent.Finished);
        }
    }
}

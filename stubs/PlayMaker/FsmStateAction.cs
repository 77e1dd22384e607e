// Stand-in for PlayMaker (headless): the base of every state action.
namespace HutongGames.PlayMaker
{
    /// <summary>
    /// One step of a state. Entering the state calls OnEnter; OnUpdate runs each tick until
    /// Finish is called. When every action of the state has finished, the FSM sends FINISHED.
    /// </summary>
    public class FsmStateAction
    {
        public Fsm Fsm { get; private set; }
        public FsmState State { get; private set; }

        /// <summary>Set when the action is entered; the stand-in never clears it.</summary>
        public bool Entered { get; set; }
        public bool Finished { get; set; }

        public virtual void Init(FsmState state)
        {
            State = state;
            Fsm = state.Fsm;
        }

        public virtual void Awake()
        {
        }

        /// <summary>Editor defaults of the fields; the stand-in never calls it.</summary>
        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        /// <summary>Told of every event the active state gets; returning true keeps the state.</summary>
        public virtual bool Event(FsmEvent fsmEvent)
        {
            return false;
        }

        public void Finish()
        {
            Finished = true;
        }

        internal FsmStateAction Clone()
        {
            var copy = (FsmStateAction)MemberwiseClone();
            copy.Entered = false;
            copy.Finished = false;
            return copy;
        }
    }
}

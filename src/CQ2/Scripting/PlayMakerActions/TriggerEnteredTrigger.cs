/*
 * PlayMaker action that waits for an entity to enter a GameTrigger. It subscribes when the state
 * is entered and unsubscribes on exit, so the listener lives only while the state is active.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TriggerEnteredTrigger : FsmStateAction
    {
        public FsmEvent triggerEntered;
        public GameTrigger trigger;

        public override void Reset()
        {
            triggerEntered = null;
            trigger = null;
        }

        public override void OnEnter()
        {
            trigger.OnTriggerEnter.AddListener(TriggerEntered, false);
        }

        public override void OnExit()
        {
            trigger.OnTriggerEnter.RemoveListener(TriggerEntered);
        }

        private void TriggerEntered(GameEntity e)
        {
            // The entering entity is ignored; Finish runs before the optional event is sent.
            Finish();
            
            if (triggerEntered != null)
            {
                Fsm.Event(triggerEntered);
            }
        }
    }
}

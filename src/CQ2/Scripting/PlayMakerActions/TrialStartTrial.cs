/*
 * PlayMaker action that starts the trial on a TrialController attached to the FSM's GameObject. It
 * skips silently when none is attached and finishes immediately.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TrialStartTrial : FsmStateAction
    {
        public override void OnEnter()
        {
            var trial = Fsm.GameObject.GetComponent<TrialController>();
            if (trial != null)
            {
                trial.StartTrial();
            }
            
            Finish();
        }
    }
}

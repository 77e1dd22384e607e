/*
 * PlayMaker action that ends the trial on a TrialController attached to the FSM's own GameObject,
 * if there is one. It finishes either way.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TrialEndTrial : FsmStateAction
    {
        public override void OnEnter()
        {
            var trial = Fsm.GameObject.GetComponent<TrialController>();
            if (trial != null)
            {
                trial.EndTrial();
            }
            
            Finish();
        }
    }
}

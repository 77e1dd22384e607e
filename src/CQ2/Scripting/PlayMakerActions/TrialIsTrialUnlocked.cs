/*
 * PlayMaker action that treats a trial as unlocked when the player holds the configured key and
 * sends yesEvent or noEvent accordingly. It never calls Finish; the sent event drives the
 * transition.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TrialIsTrialUnlocked : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(KeyID))]
        public FsmObject keyID;

        public FsmEvent yesEvent;
        public FsmEvent noEvent;

        public override void OnEnter()
        {
            var key = keyID.RawValue as KeyID;
            if (Contexts.sharedInstance.gameState.PlayerHasKey(key))
            {
                Fsm.Event(yesEvent);
            }
            else
            {
                Fsm.Event(noEvent);
            }
        }
    }
}

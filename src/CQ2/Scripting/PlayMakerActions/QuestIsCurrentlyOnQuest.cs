/*
 * Branches the FSM on whether the game state's current quest is the chosen QuestID, sending
 * yesEvent or noEvent accordingly, and then finishes.
 */
namespace CQ2.Scripting.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory( "CatQuest" )]
    public class QuestIsCurrentlyOnQuest : HutongGames.PlayMaker.FsmStateAction
    {
        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.ObjectType(typeof(CatQuest.Data.QuestID))]
        public HutongGames.PlayMaker.FsmObject questID;
        public HutongGames.PlayMaker.FsmEvent yesEvent;
        public HutongGames.PlayMaker.FsmEvent noEvent;

        public override void Reset ( )
        {
            // The editor reset clears both events.
            this.yesEvent = null;
            this.noEvent = null;
        }

        public override void OnEnter ( )
        {
            // hasCurrentQuest is checked first, so currentQuest is only read when one exists, and
            // having no current quest counts as no.
            if (Contexts.sharedInstance.gameState.hasCurrentQuest &&
                Contexts.sharedInstance.gameState.currentQuest.questID == (questID.RawValue as CatQuest.Data.QuestID) )
            {
                Fsm.Event(yesEvent);
            }
            else
            {
                Fsm.Event(noEvent);
            }

            Finish();
        }
    }
}

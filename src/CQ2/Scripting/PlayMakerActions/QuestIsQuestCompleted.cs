/*
 * PlayMaker action that finds the quest entity for the configured quest ID and branches the FSM.
 * It sends yesEvent when that quest is completed and noEvent otherwise. It never calls Finish, so
 * the state moves on only through the sent event.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class QuestIsQuestCompleted : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(QuestID))]
        public FsmObject questID;

        public FsmEvent yesEvent;
        public FsmEvent noEvent;

        public override void Reset()
        {
            yesEvent = null;
            noEvent = null;
        }

        public override void OnEnter()
        {
            var entity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID.RawValue as QuestID);

            if (entity.isQuestCompleted)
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

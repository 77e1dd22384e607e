/*
 * PlayMaker action that branches on whether a quest is unlocked, sending yesEvent or noEvent, and
 * never calls Finish.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class QuestIsQuestUnlocked : FsmStateAction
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

            // The unlock test takes the ID from the looked-up quest entity rather than from the
            // raw FSM value, so a quest entity must exist for the configured ID.
            if (QuestHelper.IsUnlocked(entity.questID.value))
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

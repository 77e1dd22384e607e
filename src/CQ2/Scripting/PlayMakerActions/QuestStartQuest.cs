/*
 * PlayMaker action that records a checkpoint and then starts the configured quest, finishing
 * immediately.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class QuestStartQuest : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(QuestID))]
        public FsmObject questID;

        public override void OnEnter()
        {
            var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            var assistantEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            // The checkpoint stores the current positions of player IDs 0 and 1 before the quest
            // starts, with the last argument false.
            Contexts.sharedInstance.gameState.ReplaceCheckpoint(playerEntity.position.value, assistantEntity.position.value, false);

            Contexts.sharedInstance.quest.StartQuest(questID.RawValue as QuestID);
            Finish();
        }
    }
}

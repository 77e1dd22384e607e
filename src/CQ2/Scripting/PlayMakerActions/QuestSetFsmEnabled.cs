/*
 * PlayMaker action that enables or disables the FSM of the quest currently active in game state
 * and finishes at once. It resolves that quest's entity and calls its quest controller.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class QuestSetFsmEnabled : FsmStateAction
    {
        public bool enabled;

        public override void OnEnter()
        {
            var questID = Contexts.sharedInstance.gameState.currentQuest.questID;
            var controllerEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
            controllerEntity.questController.value.SetFsmEnabled(enabled);
            
            Finish();
        }
    }
}

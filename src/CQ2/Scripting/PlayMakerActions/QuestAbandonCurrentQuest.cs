/*
 * Saves a checkpoint at both players' current positions, then abandons the quest that the game
 * state holds as current, and finishes.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class QuestAbandonCurrentQuest : HutongGames.PlayMaker.FsmStateAction
    {
        public override void OnEnter()
        {
            var player1Position = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).position.value;
            var player2Position = Contexts.sharedInstance.game.GetEntityWithPlayerId(1).position.value;
            // The checkpoint is written before AbandonQuest, so it records where players 0 and 1
            // stood at the moment of abandoning.
            Contexts.sharedInstance.gameState.ReplaceCheckpoint(player1Position, player2Position, false);
            Contexts.sharedInstance.quest.AbandonQuest(Contexts.sharedInstance.gameState.currentQuest.questID);
            Finish();
        }
    }
}

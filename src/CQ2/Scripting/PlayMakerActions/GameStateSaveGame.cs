/*
 * Saves the game when the state is entered. When savePlayerPositions is set, it first replaces the
 * checkpoint with both players' current positions. Quest progress saving defaults to true on
 * Reset.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateSaveGame : FsmStateAction
	{
		public FsmBool savePlayerPositions;
		public FsmBool saveQuestProgress;

		public override void Reset()
		{
			saveQuestProgress = true;
		}

		public override void OnEnter()
		{
			if (savePlayerPositions.Value)
			{
				GameEntity player0Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
				GameEntity player1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
				// Expects both player entities to exist. Player 0's position is passed first and
				// player 1's second.
				Contexts.sharedInstance.gameState.ReplaceCheckpoint(player0Entity.position.value, player1Entity.position.value, false);
			}
			Contexts.sharedInstance.gameState.SaveGame(saveQuestProgress.Value);
			Finish();
		}
	}
}

/*
 * Removes the configured royal-arts flag from game state. The removal is built as a change object,
 * and that change is always recorded for undo before it is applied.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateRemoveRoyalArt : FsmStateAction
	{
		//	No RequiredField... it'd be silly to remove nothing.
		public RoyalArtsFlags flag;

		public override void OnEnter()
		{
			Remove();
			Finish();
		}

		private void Remove()
		{
			GameStateRemoveRoyalArtChange change = new GameStateRemoveRoyalArtChange(flag);
			
			GameStateUndo.Record(change);

			change.Apply();
		}
	}
}

/*
 * Removes a key from game state by building a GameStateRemoveKeyChange and applying it. The change
 * is recorded with GameStateUndo first, but only when isQuest is true.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateRemoveKey : CQFsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(KeyID))]
		public FsmObject keyIDObject;

		private KeyID key
		{
			// Reads the FsmObject on each access and returns null when the value is not a KeyID.
			get { return keyIDObject.RawValue as KeyID; }
		}

		public override void OnEnter()
		{
			Remove();
			Finish();
		}

		private void Remove()
		{
			GameStateRemoveKeyChange change = new GameStateRemoveKeyChange(key);

			if (isQuest == true)
			{
				GameStateUndo.Record(change);
			}

			change.Apply();
		}
	}
}

/*
 * Gives a key by building a GameStateAddKeyChange. The change is recorded for undo when isQuest is
 * set and applied in both cases, then the action finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GameStateAddKey :  CQFsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(KeyID))]
		public FsmObject keyIDObject;
        KeyID key { get { return keyIDObject.RawValue as KeyID; } }

		public override void OnEnter ()
		{	
			Add();
			
			Finish ();
		}

		void Add()
        {
            GameStateAddKeyChange change = new GameStateAddKeyChange(key);

            if (isQuest)
            {
                GameStateUndo.Record(change);
            }

            change.Apply();
        }
	}
}

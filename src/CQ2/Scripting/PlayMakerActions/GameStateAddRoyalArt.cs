/*
 * Grants a royal art flag through a GameStateAddRoyalArtChange. The change is recorded for undo
 * under isQuest, applied, and the action finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GameStateAddRoyalArt : CQFsmStateAction
	{
		public RoyalArtsFlags flag;

		public override void OnEnter ()
		{	
			Add();
			
			Finish ();
		}

		void Add()
        {
            GameStateAddRoyalArtChange change = new GameStateAddRoyalArtChange(flag);

            if (isQuest)
            {
                GameStateUndo.Record(change);
            }

            change.Apply();
        }
    }
}

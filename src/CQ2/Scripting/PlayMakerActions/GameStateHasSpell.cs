/*
 * Checks whether the game state holds the given spell and sends yesEvent or noEvent to match.
 * Unlike the key check, it does not call Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GameStateHasSpell : FsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(SpellData))]
		public FsmObject spellDataObject;
        SpellData spellData { get { return spellDataObject.RawValue as SpellData; } }

		public FsmEvent yesEvent;
		public FsmEvent noEvent;

		public override void OnEnter ()
		{	
			if (Contexts.sharedInstance.gameState.HasSpell(spellData))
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

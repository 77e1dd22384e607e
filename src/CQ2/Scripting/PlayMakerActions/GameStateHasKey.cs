/*
 * Checks whether the key entity for the given KeyID is obtained, sends yesEvent or noEvent to
 * match, and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GameStateHasKey :  FsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(KeyID))]
		public FsmObject keyIDObject;
        KeyID key { get { return keyIDObject.RawValue as KeyID; } }

		[RequiredField]
        public FsmEvent yesEvent;

		[RequiredField]
		public FsmEvent noEvent;

		public override void OnEnter ()
		{	
			// Looks up the key's entity in the gameState context and reads its isObtained flag.
			if (ContextsExtensions.GetEntityWithKeyID(Contexts.sharedInstance.gameState, key).isObtained)
			{
				Fsm.Event(yesEvent);
			}
			else
            {
				Fsm.Event(noEvent);
			}
			
			Finish ();
		}
	}
}

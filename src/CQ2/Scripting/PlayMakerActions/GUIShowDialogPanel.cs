/*
 * Plays a Dialog asset under the UI input state and a half pause, and finishes once the dialog's
 * completion callback fires.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowDialogPanel : FsmStateAction
    {
		[RequiredField]
		public Dialog dialog;
		
		public override void OnEnter ()
		{	
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
			Contexts.sharedInstance.gUI.gUIBase.value.ShowDialog(dialog, OnComplete);
		}

        /// <summary>
        /// Pops the input state pushed in OnEnter and lifts the pause before finishing.
        /// </summary>
        void OnComplete()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Finish();
		}
	}
}

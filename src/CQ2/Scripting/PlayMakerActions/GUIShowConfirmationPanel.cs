/*
 * Asks a yes/no question with translated text while UI input is pushed and the game is half
 * paused. On the answer it restores input and pause, sends yesEvent or noEvent, and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowConfirmationPanel : FsmStateAction
	{
		[RequiredField]
		public FsmString confirmationText;

        public FsmString term;
        
        public FsmEvent yesEvent;
		public FsmEvent noEvent;

		public override void OnEnter ()
		{	
			string translatedConfirmationText = LocalizationHelper.TranslateOrDefault(term.Value, confirmationText.Value);
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
			Contexts.sharedInstance.gUI.gUIBase.value.ShowConfirmation(translatedConfirmationText, OnConfirmation, -1);
		}

        /// <summary>
        /// Input and pause are restored before the event fires, so the state entered next starts
        /// from the prior input state.
        /// </summary>
        void OnConfirmation(bool yes)
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();

			if (yes)
				Fsm.Event(yesEvent);
			else
				Fsm.Event(noEvent);

			Finish ();
		}
	}
}

/*
 * Translates parallel message and term arrays and shows them in a message panel with an optional
 * image. The panel runs under the UI input state and a half pause, and the state finishes on
 * completion.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GUIShowMessagePanel : FsmStateAction
	{
        /// <summary>
        /// Passed to ShowMessage as it is; it can be left unset.
        /// </summary>
        public Sprite image;

		[ArrayEditor(VariableType.String, "", 0, 1), UIHint(UIHint.TextArea)]
        public FsmArray messages;

        [ArrayEditor(VariableType.String)]
        public FsmArray terms;
        
        string[] _strings;

        /// <summary>
        /// Example: 3 messages with 2 terms means message 2 gets an empty term and falls back to
        /// its own text as the default.
        /// </summary>
        void PrepareStrings()
        {
            _strings = new string[messages.Length];
            for (int index = 0; index < messages.Length; index++)
            {
                string term = index < terms.Length ? terms.stringValues[index] : string.Empty;
                _strings[index] = LocalizationHelper.TranslateOrDefault(term, messages.stringValues[index]);
            }
        }

		public override void OnEnter ()
		{	
            PrepareStrings();
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
			Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(_strings, OnComplete, image);
        }

        void OnComplete()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Finish();
		}
	}
}

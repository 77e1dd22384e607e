/*
 * Translates a list of strings and shows them as a fullscreen dialog under the UI input state and
 * a half pause, then finishes when the dialog completes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory ("CatQuest")]
    public class GUIShowFullscreenDialogPanel : FsmStateAction
	{
		[ArrayEditor(VariableType.String, "", 0, 1), UIHint(UIHint.TextArea)]
        public FsmArray messages;

        [ArrayEditor(VariableType.String)]
        public FsmArray terms;

        /// <summary>
        /// Holds the translated strings built by PrepareStrings, and is rebuilt on every OnEnter.
        /// </summary>
        string[] _strings;

        /// <summary>
        /// messages and terms are matched by index. Example: 2 messages and no terms give two
        /// TranslateOrDefault calls with an empty term, each message serving as its own default.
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
			Contexts.sharedInstance.gUI.gUIBase.value.ShowFullscreenDialog(_strings, OnComplete);
		}

        void OnComplete()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            Finish();
		}
	}
}

/*
 * Keeps a translated instruction on screen for as long as the action is active. Show runs on
 * enter, on load and on resume, and Hide runs on end and on pause. Finish is called right after
 * the first Show, so hiding relies on the OnEnd and OnPause hooks.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowInstructionPanel : CQFsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.TextArea)]
		public FsmString message;

        public FsmString term;

        public override void OnEnter()
        {
            Show();
            Finish();
        }

        /// <summary>
        /// Re-shows the instruction after a load without calling Finish.
        /// </summary>
        public override void OnLoad()
        {
            Show();
        }

        void Show()
        {
            string translatedMessage = LocalizationHelper.TranslateOrDefault(term.Value, message.Value);

            Contexts.sharedInstance.gUI.gUIBase.value.ShowInstruction(translatedMessage);
        }

        void Hide()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideInstruction();
        }


        public override void OnEnd()
        {
            Hide();
        }

        public override void OnPause()
        {
            Hide();
        }

        public override void OnResume()
        {
            Show();
        }
    }
}

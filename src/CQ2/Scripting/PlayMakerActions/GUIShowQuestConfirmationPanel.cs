/*
 * Asks whether to accept a quest, showing a translated prompt with the quest's title and level.
 * The question runs under the UI input state and a half pause. The answer restores input and
 * pause, sends yesEvent or noEvent, and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowQuestConfirmationPanel : FsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(QuestID))]
		public FsmObject questIDObject;

		/// <summary>
		/// Reads Value rather than RawValue, cast to QuestID.
		/// </summary>
		QuestID questID { get { return questIDObject.Value as QuestID; } }

		public FsmEvent yesEvent;
		public FsmEvent noEvent;

		public override void OnEnter ()
		{
			// The prompt comes from a fixed localization key, and only the title depends on the
			// quest.
			string confirmText = LocalizationHelper.Translate("Script/ACCEPT_QUEST_CONFIRMATION");
			string title = LocalizationHelper.GetQuestTitle(questID);

			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
			Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestConfirmation(confirmText, title, questID.GetLevel(), OnConfirmation);
		}

        void OnConfirmation(bool yes)
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();

			// Accepting calls MediumRumble with 0 and then with 1 before yesEvent fires. Declining
			// sends noEvent with no rumble.
			if (yes)
			{
                SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(0);
                SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(1);
                Fsm.Event(yesEvent);
			}
			else
				Fsm.Event(noEvent);

			Finish ();
		}
	}
}

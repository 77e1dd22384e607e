/*
 * Shows the title of the quest belonging to the QuestController on the FSM's GameObject, then
 * finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CatQuest.Data;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GUIShowQuestTitle :  FsmStateAction
	{
		[RequiredField]
        public FsmString term;

        public override void OnEnter()
        {
            // The quest comes from this component on the FSM's own GameObject.
            QuestController questController = Fsm.GameObject.GetComponent <QuestController>();

            Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestTitle(LocalizationHelper.GetQuestTitle(questController.questID), false);

            Finish();
        }
	}
}

/*
 * Marks the chosen quest as complete through the quest context, with no reward screen, sound or
 * trigger change, and finishes in the same frame.
 */
using CatQuest.Gui.SceneGui;
using CatQuest.Ui;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class QuestCompleteSubQuest : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(CatQuest.Data.QuestID))]
        public FsmObject questID;

        CatQuest.Data.QuestID quest {
            get {
                // The as cast gives null when the stored object is not a QuestID.
                return this.questID.RawValue as CatQuest.Data.QuestID;
            }
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.quest.CompleteQuest(this.quest);
            Finish();
        }
    }
}

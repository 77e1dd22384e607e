/*
 * Completes the chosen quest and, unless dontShowQuestComplete is set, shows the quest-complete
 * screen with the quest's gold and experience rewards and plays the configured chime. Triggers are
 * turned off while that screen is up. OnComplete turns them back on and finishes, and it runs
 * either from the screen's callback or directly when the screen is skipped.
 */
using CatQuest.Gui.SceneGui;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory( "CatQuest" )]
    public class QuestCompleteQuest : FsmStateAction
    {
        [RequiredField]
        [ObjectType( typeof( CatQuest.Data.QuestID ) )]
        public FsmObject questID;
        public FsmBool dontShowQuestComplete;

        CatQuest.Data.QuestID quest
        {
            get {
                return this.questID.RawValue as CatQuest.Data.QuestID;
            }
        }

        public override void OnEnter()
        {
            // The quest is completed before the screen is shown, so the rewards are read after
            // completion.
            Contexts.sharedInstance.quest.CompleteQuest(this.quest);
            if (dontShowQuestComplete.Value == false)
            {
                ScriptingUtils.TriggersOff();
                Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestComplete( this.quest.GetGoldReward(), this.quest.GetExpReward(), this.OnComplete );
                Contexts.sharedInstance.audio.CreateSFX( Contexts.sharedInstance.config.gameConfig.value.questCompleteChime );
            }
            else
            {
                // Skipping the screen still goes through OnComplete, so both paths end in
                // TriggersOn and Finish.
                this.OnComplete();
            }
        }

        void OnComplete ( )
        {
            ScriptingUtils.TriggersOn();
            Finish();
        }
    }
}

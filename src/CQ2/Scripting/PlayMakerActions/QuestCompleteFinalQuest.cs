/*
 * PlayMaker action that marks the final quest completed, has the configured achievement checked,
 * finishes, and then saves player progress.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class QuestCompleteFinalQuest : FsmStateAction
    {
        public AchievementID achievementID;
        
        public override void OnEnter()
        {
            Contexts.sharedInstance.quest.isFinalQuestCompleted = true;
            AchievementSystem.checkAchievement.Invoke(achievementID);
            Finish();
            
            // The save runs after the completed flag is set, so the saved progress includes it.
            Contexts.sharedInstance.gameState.SavePlayerProgress();
        }
    }
}

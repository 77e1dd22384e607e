/*
 * Decides whether a quest is unlocked or completed by reading completion flags on quest entities.
 * Unlocked means every prerequisite is completed, or every quest is treated as unlocked when the
 * game config sets noQuestPrereqs. A prerequisite on the first main quest is swapped for its
 * MEWGAME or NGPLUS variant according to the game state.
 */
using CatQuest.Data;

public static class QuestHelper
{
    public static bool IsQuestPrereqMet(QuestID questID)
    {
        if(Contexts.sharedInstance.config.gameConfig.value.noQuestPrereqs)
            return true;
        
        // TrueForAll returns true for an empty array, so a quest with no prerequisites is
        // unlocked.
        return System.Array.TrueForAll(questID.prerequisites, CheckQuestPrereq);
    }

    static bool CheckQuestPrereq(QuestID id)
    {
        var d = Contexts.sharedInstance.config.gameConfig.value;

        // special cases for game configs
        if(id == d.questIDReferences.mainQuest_001)
        {
            var gameState = Contexts.sharedInstance.gameState;

            if(gameState.isMewGame)
                id = d.questIDReferences.mainQuest_001_MEWGAME;
            else if(gameState.isNewGamePlus)
                id = d.questIDReferences.mainQuest_001_NGPLUS;
        }
            
        return Contexts.sharedInstance.quest.GetEntityWithQuestID(id).isQuestCompleted;
    }

    public static bool IsUnlocked(QuestID questID)
    {
        return IsQuestPrereqMet(questID);
    }

    public static bool IsCompleted(QuestID questID)
    {
        return Contexts.sharedInstance.quest.GetEntityWithQuestID(questID).isQuestCompleted;

    }
}

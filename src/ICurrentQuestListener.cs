using CatQuest.Data;

/// <summary>
/// Listener for the CurrentQuest event, called by CurrentQuestEventSystem.
/// </summary>
public interface ICurrentQuestListener {

    void OnCurrentQuest(GameStateEntity entity, QuestID questID);
}

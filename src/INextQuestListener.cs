using CatQuest.Data;

/// <summary>
/// Listener for the NextQuest event, called by NextQuestEventSystem.
/// </summary>
public interface INextQuestListener {

    void OnNextQuest(GameStateEntity entity, QuestID questID);
}

using CatQuest.Data;

/// <summary>
/// Listener for the QuestCompleted event, called by QuestCompletedEventSystem.
/// </summary>
public interface IQuestCompletedListener {

    void OnQuestCompleted(QuestEntity entity);
}

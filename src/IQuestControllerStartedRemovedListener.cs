/// <summary>
/// Listener for the QuestControllerStartedRemoved event, called by
/// QuestControllerStartedRemovedEventSystem.
/// </summary>
public interface IQuestControllerStartedRemovedListener {

    void OnQuestControllerStartedRemoved(QuestEntity entity);
}

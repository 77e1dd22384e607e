/// <summary>
/// Listener for the QuestControllerStarted event, called by QuestControllerStartedEventSystem.
/// </summary>
public interface IQuestControllerStartedListener {

    void OnQuestControllerStarted(QuestEntity entity);
}

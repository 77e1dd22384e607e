/// <summary>
/// Holds the listeners of the QuestControllerStarted event on the entity they watch.
/// </summary>
[Quest]
public sealed class QuestControllerStartedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IQuestControllerStartedListener> value;
}

/// <summary>
/// Holds the listeners of the QuestControllerStartedRemoved event on the entity they watch.
/// </summary>
[Quest]
public sealed class QuestControllerStartedRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IQuestControllerStartedRemovedListener> value;
}

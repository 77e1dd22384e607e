/// <summary>
/// Holds the listeners of the QuestCompleted event on the entity they watch.
/// </summary>
[Quest]
public sealed class QuestCompletedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IQuestCompletedListener> value;
}

/// <summary>
/// Holds the listeners of the NextQuest event on the entity they watch.
/// </summary>
[GameState]
public sealed class NextQuestListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<INextQuestListener> value;
}

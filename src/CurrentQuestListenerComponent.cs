/// <summary>
/// Holds the listeners of the CurrentQuest event on the entity they watch.
/// </summary>
[GameState]
public sealed class CurrentQuestListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ICurrentQuestListener> value;
}

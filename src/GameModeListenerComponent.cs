/// <summary>
/// Holds the listeners of the GameMode event on the entity they watch.
/// </summary>
[GameState]
public sealed class GameModeListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IGameModeListener> value;
}

/// <summary>
/// Holds the listeners of the GameStateDestroyed event on the entity they watch.
/// </summary>
[GameState]
public sealed class GameStateDestroyedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IGameStateDestroyedListener> value;
}

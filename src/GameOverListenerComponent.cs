/// <summary>
/// Holds the listeners of the GameOver event on the entity they watch.
/// </summary>
[GameState]
public sealed class GameOverListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IGameOverListener> value;
}

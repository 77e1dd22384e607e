/// <summary>
/// Holds the listeners of the GameDestroyed event on the entity they watch.
/// </summary>
[Game]
public sealed class GameDestroyedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IGameDestroyedListener> value;
}

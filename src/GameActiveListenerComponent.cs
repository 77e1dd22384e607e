/// <summary>
/// Holds the listeners of the GameActive event on the entity they watch.
/// </summary>
[Game]
public sealed class GameActiveListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IGameActiveListener> value;
}

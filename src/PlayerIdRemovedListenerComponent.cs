/// <summary>
/// Holds the listeners of the PlayerIdRemoved event on the entity they watch.
/// </summary>
[Game]
public sealed class PlayerIdRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IPlayerIdRemovedListener> value;
}

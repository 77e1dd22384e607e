/// <summary>
/// Holds the listeners of the ObtainedRemoved event on the entity they watch.
/// </summary>
[GameState]
public sealed class ObtainedRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IObtainedRemovedListener> value;
}

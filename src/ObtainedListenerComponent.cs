/// <summary>
/// Holds the listeners of the Obtained event on the entity they watch.
/// </summary>
[GameState]
public sealed class ObtainedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IObtainedListener> value;
}

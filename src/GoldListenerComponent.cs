/// <summary>
/// Holds the listeners of the Gold event on the entity they watch.
/// </summary>
[GameState]
public sealed class GoldListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IGoldListener> value;
}

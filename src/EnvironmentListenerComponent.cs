/// <summary>
/// Holds the listeners of the Environment event on the entity they watch.
/// </summary>
[GameState]
public sealed class EnvironmentListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IEnvironmentListener> value;
}

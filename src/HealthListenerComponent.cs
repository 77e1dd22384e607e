/// <summary>
/// Holds the listeners of the Health event on the entity they watch.
/// </summary>
[Game]
public sealed class HealthListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IHealthListener> value;
}

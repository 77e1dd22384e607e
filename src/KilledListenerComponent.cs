/// <summary>
/// Holds the listeners of the Killed event on the entity they watch.
/// </summary>
[Game]
public sealed class KilledListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IKilledListener> value;
}

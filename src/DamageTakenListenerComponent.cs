/// <summary>
/// Holds the listeners of the DamageTaken event on the entity they watch.
/// </summary>
[Game]
public sealed class DamageTakenListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IDamageTakenListener> value;
}

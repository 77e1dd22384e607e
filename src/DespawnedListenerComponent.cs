/// <summary>
/// Holds the listeners of the Despawned event on the entity they watch.
/// </summary>
[Game]
public sealed class DespawnedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IDespawnedListener> value;
}

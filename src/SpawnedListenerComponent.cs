/// <summary>
/// Holds the listeners of the Spawned event on the entity they watch.
/// </summary>
[Game]
public sealed class SpawnedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ISpawnedListener> value;
}

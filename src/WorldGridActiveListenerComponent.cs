/// <summary>
/// Holds the listeners of the WorldGridActive event on the entity they watch.
/// </summary>
[WorldGrid]
public sealed class WorldGridActiveListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IWorldGridActiveListener> value;
}

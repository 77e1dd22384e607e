/// <summary>
/// Holds the listeners of the ReviveCountRemoved event on the entity they watch.
/// </summary>
[Game]
public sealed class ReviveCountRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IReviveCountRemovedListener> value;
}

/// <summary>
/// Holds the listeners of the Mana event on the entity they watch.
/// </summary>
[Game]
public sealed class ManaListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IManaListener> value;
}

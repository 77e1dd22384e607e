/// <summary>
/// Holds the listeners of the Defence event on the entity they watch.
/// </summary>
[Game]
public sealed class DefenceListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IDefenceListener> value;
}

/// <summary>
/// Holds the listeners of the ReviveCount event on the entity they watch.
/// </summary>
[Game]
public sealed class ReviveCountListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IReviveCountListener> value;
}

/// <summary>
/// Holds the listeners of the PlayerId event on the entity they watch.
/// </summary>
[Game]
public sealed class PlayerIdListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IPlayerIdListener> value;
}

/// <summary>
/// Holds the listeners of the Revived event on the entity they watch.
/// </summary>
[Game]
public sealed class RevivedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IRevivedListener> value;
}

/// <summary>
/// Holds the listeners of the TransitionEnterEnded event on the entity they watch.
/// </summary>
[Framework]
public sealed class TransitionEnterEndedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ITransitionEnterEndedListener> value;
}

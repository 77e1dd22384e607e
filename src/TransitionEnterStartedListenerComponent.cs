/// <summary>
/// Holds the listeners of the TransitionEnterStarted event on the entity they watch.
/// </summary>
[Framework]
public sealed class TransitionEnterStartedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ITransitionEnterStartedListener> value;
}

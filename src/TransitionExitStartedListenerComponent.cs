/// <summary>
/// Holds the listeners of the TransitionExitStarted event on the entity they watch.
/// </summary>
[Framework]
public sealed class TransitionExitStartedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ITransitionExitStartedListener> value;
}

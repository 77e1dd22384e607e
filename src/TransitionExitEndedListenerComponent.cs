/// <summary>
/// Holds the listeners of the TransitionExitEnded event on the entity they watch.
/// </summary>
[Framework]
public sealed class TransitionExitEndedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ITransitionExitEndedListener> value;
}

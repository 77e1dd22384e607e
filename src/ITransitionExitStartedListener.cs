/// <summary>
/// Listener for the TransitionExitStarted event, called by TransitionExitStartedEventSystem.
/// </summary>
public interface ITransitionExitStartedListener {

    void OnTransitionExitStarted(FrameworkEntity entity);
}

/// <summary>
/// Listener for the TransitionExitEnded event, called by TransitionExitEndedEventSystem.
/// </summary>
public interface ITransitionExitEndedListener {

    void OnTransitionExitEnded(FrameworkEntity entity);
}

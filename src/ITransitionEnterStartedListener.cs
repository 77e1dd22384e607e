/// <summary>
/// Listener for the TransitionEnterStarted event, called by TransitionEnterStartedEventSystem.
/// </summary>
public interface ITransitionEnterStartedListener {

    void OnTransitionEnterStarted(FrameworkEntity entity);
}

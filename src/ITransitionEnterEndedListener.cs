/// <summary>
/// Listener for the TransitionEnterEnded event, called by TransitionEnterEndedEventSystem.
/// </summary>
public interface ITransitionEnterEndedListener {

    void OnTransitionEnterEnded(FrameworkEntity entity);
}

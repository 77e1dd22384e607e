/// <summary>
/// The event systems of the Framework context, ordered by priority, then by name.
/// </summary>
public sealed class FrameworkEventSystems : Feature {

    public FrameworkEventSystems(Contexts contexts) {
        Add(new TransitionEnterStartedEventSystem(contexts)); // priority: 0
        Add(new TransitionExitStartedEventSystem(contexts)); // priority: 0
        Add(new TransitionEnterEndedEventSystem(contexts)); // priority: 1
        Add(new TransitionExitEndedEventSystem(contexts)); // priority: 1
    }
}

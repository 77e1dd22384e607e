/// <summary>
/// Calls the TransitionExitStarted listeners of each entity whose TransitionExitStarted component
/// was added to or replaced on this frame.
/// </summary>
public sealed class TransitionExitStartedEventSystem : Entitas.ReactiveSystem<FrameworkEntity> {

    readonly System.Collections.Generic.List<ITransitionExitStartedListener> _listenerBuffer;

    public TransitionExitStartedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new System.Collections.Generic.List<ITransitionExitStartedListener>();
    }

    protected override Entitas.ICollector<FrameworkEntity> GetTrigger(Entitas.IContext<FrameworkEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(FrameworkMatcher.TransitionExitStarted)
        );
    }

    protected override bool Filter(FrameworkEntity entity) {
        return entity.isTransitionExitStarted && entity.hasTransitionExitStartedListener;
    }

    protected override void Execute(System.Collections.Generic.List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.transitionExitStartedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionExitStarted(e);
            }
        }
    }
}

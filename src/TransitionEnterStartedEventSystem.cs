/// <summary>
/// Calls the TransitionEnterStarted listeners of each entity whose TransitionEnterStarted component
/// was added to or replaced on this frame.
/// </summary>
public sealed class TransitionEnterStartedEventSystem : Entitas.ReactiveSystem<FrameworkEntity> {

    readonly System.Collections.Generic.List<ITransitionEnterStartedListener> _listenerBuffer;

    public TransitionEnterStartedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new System.Collections.Generic.List<ITransitionEnterStartedListener>();
    }

    protected override Entitas.ICollector<FrameworkEntity> GetTrigger(Entitas.IContext<FrameworkEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(FrameworkMatcher.TransitionEnterStarted)
        );
    }

    protected override bool Filter(FrameworkEntity entity) {
        return entity.isTransitionEnterStarted && entity.hasTransitionEnterStartedListener;
    }

    protected override void Execute(System.Collections.Generic.List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.transitionEnterStartedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionEnterStarted(e);
            }
        }
    }
}

/// <summary>
/// Calls the TransitionEnterEnded listeners of each entity whose TransitionEnterEnded component was
/// added to or replaced on this frame.
/// </summary>
public sealed class TransitionEnterEndedEventSystem : Entitas.ReactiveSystem<FrameworkEntity> {

    readonly System.Collections.Generic.List<ITransitionEnterEndedListener> _listenerBuffer;

    public TransitionEnterEndedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new System.Collections.Generic.List<ITransitionEnterEndedListener>();
    }

    protected override Entitas.ICollector<FrameworkEntity> GetTrigger(Entitas.IContext<FrameworkEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(FrameworkMatcher.TransitionEnterEnded)
        );
    }

    protected override bool Filter(FrameworkEntity entity) {
        return entity.isTransitionEnterEnded && entity.hasTransitionEnterEndedListener;
    }

    protected override void Execute(System.Collections.Generic.List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.transitionEnterEndedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionEnterEnded(e);
            }
        }
    }
}

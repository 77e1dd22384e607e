/// <summary>
/// Calls the TransitionExitEnded listeners of each entity whose TransitionExitEnded component was
/// added to or replaced on this frame.
/// </summary>
public sealed class TransitionExitEndedEventSystem : Entitas.ReactiveSystem<FrameworkEntity> {

    readonly System.Collections.Generic.List<ITransitionExitEndedListener> _listenerBuffer;

    public TransitionExitEndedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new System.Collections.Generic.List<ITransitionExitEndedListener>();
    }

    protected override Entitas.ICollector<FrameworkEntity> GetTrigger(Entitas.IContext<FrameworkEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(FrameworkMatcher.TransitionExitEnded)
        );
    }

    protected override bool Filter(FrameworkEntity entity) {
        return entity.isTransitionExitEnded && entity.hasTransitionExitEndedListener;
    }

    protected override void Execute(System.Collections.Generic.List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.transitionExitEndedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionExitEnded(e);
            }
        }
    }
}

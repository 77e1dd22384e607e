/// <summary>
/// Calls the Revived listeners of each entity whose Revived component was added to or replaced on
/// this frame.
/// </summary>
public sealed class RevivedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IRevivedListener> _listenerBuffer;

    public RevivedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IRevivedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Revived)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isRevived && entity.hasRevivedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.revivedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRevived(e);
            }
        }
    }
}

/// <summary>
/// Calls the ReviveCount listeners of each entity whose ReviveCount component was added to or
/// replaced on this frame.
/// </summary>
public sealed class ReviveCountEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IReviveCountListener> _listenerBuffer;

    public ReviveCountEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IReviveCountListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.ReviveCount)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasReviveCount && entity.hasReviveCountListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.reviveCount;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.reviveCountListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnReviveCount(e, component.value);
            }
        }
    }
}

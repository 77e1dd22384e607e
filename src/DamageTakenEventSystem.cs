/// <summary>
/// Calls the DamageTaken listeners of each entity whose DamageTaken component was added to or
/// replaced on this frame.
/// </summary>
public sealed class DamageTakenEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IDamageTakenListener> _listenerBuffer;

    public DamageTakenEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IDamageTakenListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.DamageTaken)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasDamageTaken && entity.hasDamageTakenListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.damageTaken;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.damageTakenListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDamageTaken(e, component.defenceHit, component.healthHit);
            }
        }
    }
}

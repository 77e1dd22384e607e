/// <summary>
/// Calls the Despawned listeners of each entity whose Despawned component was added to or replaced
/// on this frame.
/// </summary>
public sealed class DespawnedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IDespawnedListener> _listenerBuffer;

    public DespawnedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IDespawnedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Despawned)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isDespawned && entity.hasDespawnedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.despawnedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDespawned(e);
            }
        }
    }
}

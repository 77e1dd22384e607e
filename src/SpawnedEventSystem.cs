/// <summary>
/// Calls the Spawned listeners of each entity whose Spawned component was added to or replaced on
/// this frame.
/// </summary>
public sealed class SpawnedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<ISpawnedListener> _listenerBuffer;

    public SpawnedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<ISpawnedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Spawned)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isSpawned && entity.hasSpawnedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.spawnedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpawned(e);
            }
        }
    }
}

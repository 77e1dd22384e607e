/// <summary>
/// Calls the Killed listeners of each entity whose Killed component was added to or replaced on
/// this frame.
/// </summary>
public sealed class KilledEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IKilledListener> _listenerBuffer;

    public KilledEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IKilledListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Killed)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isKilled && entity.hasKilledListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.killedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnKilled(e);
            }
        }
    }
}

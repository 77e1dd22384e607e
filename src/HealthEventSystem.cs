/// <summary>
/// Calls the Health listeners of each entity whose Health component was added to or replaced on
/// this frame.
/// </summary>
public sealed class HealthEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IHealthListener> _listenerBuffer;

    public HealthEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IHealthListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Health)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasHealth && entity.hasHealthListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.health;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.healthListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnHealth(e, component.value);
            }
        }
    }
}

/// <summary>
/// Calls the AttackAnimationTime listeners of each entity whose AttackAnimationTime component was
/// added to or replaced on this frame.
/// </summary>
public sealed class AttackAnimationTimeEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IAttackAnimationTimeListener> _listenerBuffer;

    public AttackAnimationTimeEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IAttackAnimationTimeListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.AttackAnimationTime)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasAttackAnimationTime && entity.hasAttackAnimationTimeListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.attackAnimationTime;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.attackAnimationTimeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnAttackAnimationTime(e, component.value);
            }
        }
    }
}

/// <summary>
/// Calls the RangedWeaponHPReduction listeners of each entity whose RangedWeaponHPReduction
/// component was added to or replaced on this frame.
/// </summary>
public sealed class RangedWeaponHPReductionEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IRangedWeaponHPReductionListener> _listenerBuffer;

    public RangedWeaponHPReductionEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IRangedWeaponHPReductionListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.RangedWeaponHPReduction)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasRangedWeaponHPReduction && entity.hasRangedWeaponHPReductionListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.rangedWeaponHPReduction;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.rangedWeaponHPReductionListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRangedWeaponHPReduction(e, component.percentage);
            }
        }
    }
}

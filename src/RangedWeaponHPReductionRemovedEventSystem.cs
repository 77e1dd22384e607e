/// <summary>
/// Calls the RangedWeaponHPReductionRemoved listeners of each entity whose RangedWeaponHPReduction
/// component was removed from this frame.
/// </summary>
public sealed class RangedWeaponHPReductionRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> _listenerBuffer;

    public RangedWeaponHPReductionRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.RangedWeaponHPReduction)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return !entity.hasRangedWeaponHPReduction && entity.hasRangedWeaponHPReductionRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.rangedWeaponHPReductionRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRangedWeaponHPReductionRemoved(e);
            }
        }
    }
}

/// <summary>
/// Calls the InCombatMode listeners of each entity whose InCombatMode component was added to or
/// replaced on this frame.
/// </summary>
public sealed class InCombatModeEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IInCombatModeListener> _listenerBuffer;

    public InCombatModeEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IInCombatModeListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.InCombatMode)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isInCombatMode && entity.hasInCombatModeListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.inCombatModeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnInCombatMode(e);
            }
        }
    }
}

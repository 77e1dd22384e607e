/// <summary>
/// Calls the InCombatModeRemoved listeners of each entity whose InCombatMode component was removed
/// from this frame.
/// </summary>
public sealed class InCombatModeRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IInCombatModeRemovedListener> _listenerBuffer;

    public InCombatModeRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IInCombatModeRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.InCombatMode)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return !entity.isInCombatMode && entity.hasInCombatModeRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.inCombatModeRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnInCombatModeRemoved(e);
            }
        }
    }
}

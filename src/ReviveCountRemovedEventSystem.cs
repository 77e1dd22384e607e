/// <summary>
/// Calls the ReviveCountRemoved listeners of each entity whose ReviveCount component was removed
/// from this frame.
/// </summary>
public sealed class ReviveCountRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IReviveCountRemovedListener> _listenerBuffer;

    public ReviveCountRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IReviveCountRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.ReviveCount)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return !entity.hasReviveCount && entity.hasReviveCountRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.reviveCountRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnReviveCountRemoved(e);
            }
        }
    }
}

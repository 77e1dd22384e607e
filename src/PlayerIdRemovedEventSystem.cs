/// <summary>
/// Calls the PlayerIdRemoved listeners of each entity whose PlayerId component was removed from
/// this frame.
/// </summary>
public sealed class PlayerIdRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IPlayerIdRemovedListener> _listenerBuffer;

    public PlayerIdRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IPlayerIdRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.PlayerId)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return !entity.hasPlayerId && entity.hasPlayerIdRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.playerIdRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerIdRemoved(e);
            }
        }
    }
}

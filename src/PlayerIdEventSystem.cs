/// <summary>
/// Calls the PlayerId listeners of each entity whose PlayerId component was added to or replaced on
/// this frame.
/// </summary>
public sealed class PlayerIdEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IPlayerIdListener> _listenerBuffer;

    public PlayerIdEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IPlayerIdListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.PlayerId)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasPlayerId && entity.hasPlayerIdListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.playerId;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.playerIdListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerId(e, component.value);
            }
        }
    }
}

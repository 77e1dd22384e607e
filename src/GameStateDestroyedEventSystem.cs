/// <summary>
/// Calls the GameStateDestroyed listeners of each entity whose Destroyed component was added to or
/// replaced on this frame.
/// </summary>
public sealed class GameStateDestroyedEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IGameStateDestroyedListener> _listenerBuffer;

    public GameStateDestroyedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IGameStateDestroyedListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.Destroyed)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.isDestroyed && entity.hasGameStateDestroyedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameStateDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}

/// <summary>
/// Calls the GameMode listeners of each entity whose GameMode component was added to or replaced on
/// this frame.
/// </summary>
public sealed class GameModeEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IGameModeListener> _listenerBuffer;

    public GameModeEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IGameModeListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.GameMode)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasGameMode && entity.hasGameModeListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.gameMode;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameModeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnGameMode(e, component.value);
            }
        }
    }
}

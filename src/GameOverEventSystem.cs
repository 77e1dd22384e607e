/// <summary>
/// Calls the GameOver listeners of each entity whose GameOver component was added to or replaced on
/// this frame.
/// </summary>
public sealed class GameOverEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IGameOverListener> _listenerBuffer;

    public GameOverEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IGameOverListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.GameOver)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasGameOver && entity.hasGameOverListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.gameOver;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameOverListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnGameOver(e, component.value);
            }
        }
    }
}

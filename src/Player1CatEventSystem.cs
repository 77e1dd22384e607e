/// <summary>
/// Calls the Player1Cat listeners of each entity whose Player1Cat component was added to or
/// replaced on this frame.
/// </summary>
public sealed class Player1CatEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IPlayer1CatListener> _listenerBuffer;

    public Player1CatEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IPlayer1CatListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.Player1Cat)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.isPlayer1Cat && entity.hasPlayer1CatListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.player1CatListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayer1Cat(e);
            }
        }
    }
}

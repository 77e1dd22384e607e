/// <summary>
/// Calls the Gold listeners of each entity whose Gold component was added to or replaced on this
/// frame.
/// </summary>
public sealed class GoldEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IGoldListener> _listenerBuffer;

    public GoldEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IGoldListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.Gold)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasGold && entity.hasGoldListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.gold;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.goldListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnGold(e, component.value);
            }
        }
    }
}

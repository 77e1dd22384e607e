/// <summary>
/// Calls the CurrentQuest listeners of each entity whose CurrentQuest component was added to or
/// replaced on this frame.
/// </summary>
public sealed class CurrentQuestEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<ICurrentQuestListener> _listenerBuffer;

    public CurrentQuestEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<ICurrentQuestListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.CurrentQuest)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasCurrentQuest && entity.hasCurrentQuestListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.currentQuest;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.currentQuestListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnCurrentQuest(e, component.questID);
            }
        }
    }
}

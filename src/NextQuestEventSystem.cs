/// <summary>
/// Calls the NextQuest listeners of each entity whose NextQuest component was added to or replaced
/// on this frame.
/// </summary>
public sealed class NextQuestEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<INextQuestListener> _listenerBuffer;

    public NextQuestEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<INextQuestListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.NextQuest)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasNextQuest && entity.hasNextQuestListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.nextQuest;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.nextQuestListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnNextQuest(e, component.questID);
            }
        }
    }
}

/// <summary>
/// Calls the QuestCompleted listeners of each entity whose QuestCompleted component was added to or
/// replaced on this frame.
/// </summary>
public sealed class QuestCompletedEventSystem : Entitas.ReactiveSystem<QuestEntity> {

    readonly System.Collections.Generic.List<IQuestCompletedListener> _listenerBuffer;

    public QuestCompletedEventSystem(Contexts contexts) : base(contexts.quest) {
        _listenerBuffer = new System.Collections.Generic.List<IQuestCompletedListener>();
    }

    protected override Entitas.ICollector<QuestEntity> GetTrigger(Entitas.IContext<QuestEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(QuestMatcher.QuestCompleted)
        );
    }

    protected override bool Filter(QuestEntity entity) {
        return entity.isQuestCompleted && entity.hasQuestCompletedListener;
    }

    protected override void Execute(System.Collections.Generic.List<QuestEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.questCompletedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnQuestCompleted(e);
            }
        }
    }
}

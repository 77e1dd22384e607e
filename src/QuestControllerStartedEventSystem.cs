/// <summary>
/// Calls the QuestControllerStarted listeners of each entity whose QuestControllerStarted component
/// was added to or replaced on this frame.
/// </summary>
public sealed class QuestControllerStartedEventSystem : Entitas.ReactiveSystem<QuestEntity> {

    readonly System.Collections.Generic.List<IQuestControllerStartedListener> _listenerBuffer;

    public QuestControllerStartedEventSystem(Contexts contexts) : base(contexts.quest) {
        _listenerBuffer = new System.Collections.Generic.List<IQuestControllerStartedListener>();
    }

    protected override Entitas.ICollector<QuestEntity> GetTrigger(Entitas.IContext<QuestEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(QuestMatcher.QuestControllerStarted)
        );
    }

    protected override bool Filter(QuestEntity entity) {
        return entity.isQuestControllerStarted && entity.hasQuestControllerStartedListener;
    }

    protected override void Execute(System.Collections.Generic.List<QuestEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.questControllerStartedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnQuestControllerStarted(e);
            }
        }
    }
}

/// <summary>
/// Calls the QuestControllerStartedRemoved listeners of each entity whose QuestControllerStarted
/// component was removed from this frame.
/// </summary>
public sealed class QuestControllerStartedRemovedEventSystem : Entitas.ReactiveSystem<QuestEntity> {

    readonly System.Collections.Generic.List<IQuestControllerStartedRemovedListener> _listenerBuffer;

    public QuestControllerStartedRemovedEventSystem(Contexts contexts) : base(contexts.quest) {
        _listenerBuffer = new System.Collections.Generic.List<IQuestControllerStartedRemovedListener>();
    }

    protected override Entitas.ICollector<QuestEntity> GetTrigger(Entitas.IContext<QuestEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(QuestMatcher.QuestControllerStarted)
        );
    }

    protected override bool Filter(QuestEntity entity) {
        return !entity.isQuestControllerStarted && entity.hasQuestControllerStartedRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<QuestEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.questControllerStartedRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnQuestControllerStartedRemoved(e);
            }
        }
    }
}

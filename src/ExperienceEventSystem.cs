/// <summary>
/// Calls the Experience listeners of each entity whose Experience component was added to or
/// replaced on this frame.
/// </summary>
public sealed class ExperienceEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IExperienceListener> _listenerBuffer;

    public ExperienceEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IExperienceListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.Experience)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasExperience && entity.hasExperienceListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.experience;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.experienceListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnExperience(e, component.value);
            }
        }
    }
}

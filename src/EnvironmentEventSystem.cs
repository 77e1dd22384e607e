/// <summary>
/// Calls the Environment listeners of each entity whose Environment component was added to or
/// replaced on this frame.
/// </summary>
public sealed class EnvironmentEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IEnvironmentListener> _listenerBuffer;

    public EnvironmentEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IEnvironmentListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.Environment)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasEnvironment && entity.hasEnvironmentListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.environment;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.environmentListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnEnvironment(e, component.value);
            }
        }
    }
}

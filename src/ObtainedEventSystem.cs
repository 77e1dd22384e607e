/// <summary>
/// Calls the Obtained listeners of each entity whose Obtained component was added to or replaced on
/// this frame.
/// </summary>
public sealed class ObtainedEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IObtainedListener> _listenerBuffer;

    public ObtainedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IObtainedListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.Obtained)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.isObtained && entity.hasObtainedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.obtainedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnObtained(e);
            }
        }
    }
}

/// <summary>
/// Calls the ObtainedRemoved listeners of each entity whose Obtained component was removed from
/// this frame.
/// </summary>
public sealed class ObtainedRemovedEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IObtainedRemovedListener> _listenerBuffer;

    public ObtainedRemovedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IObtainedRemovedListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(GameStateMatcher.Obtained)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return !entity.isObtained && entity.hasObtainedRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.obtainedRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnObtainedRemoved(e);
            }
        }
    }
}

/// <summary>
/// Calls the BehaviorTreeController listeners of each entity whose BehaviorTreeController component
/// was added to or replaced on this frame.
/// </summary>
public sealed class BehaviorTreeControllerEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IBehaviorTreeControllerListener> _listenerBuffer;

    public BehaviorTreeControllerEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IBehaviorTreeControllerListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.BehaviorTreeController)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBehaviorTreeController && entity.hasBehaviorTreeControllerListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.behaviorTreeController;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.behaviorTreeControllerListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBehaviorTreeController(e, component.value);
            }
        }
    }
}

/// <summary>
/// Calls the Defence listeners of each entity whose Defence component was added to or replaced on
/// this frame.
/// </summary>
public sealed class DefenceEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IDefenceListener> _listenerBuffer;

    public DefenceEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IDefenceListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Defence)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasDefence && entity.hasDefenceListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.defence;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.defenceListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDefence(e, component.value);
            }
        }
    }
}

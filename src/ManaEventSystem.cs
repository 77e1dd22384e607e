/// <summary>
/// Calls the Mana listeners of each entity whose Mana component was added to or replaced on this
/// frame.
/// </summary>
public sealed class ManaEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<IManaListener> _listenerBuffer;

    public ManaEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<IManaListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Mana)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasMana && entity.hasManaListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.mana;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.manaListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnMana(e, component.value);
            }
        }
    }
}

/// <summary>
/// Calls the SpellStatusRef listeners of each entity whose SpellStatusRef component was added to or
/// replaced on this frame.
/// </summary>
public sealed class SpellStatusRefEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<ISpellStatusRefListener> _listenerBuffer;

    public SpellStatusRefEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<ISpellStatusRefListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.SpellStatusRef)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasSpellStatusRef && entity.hasSpellStatusRefListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.spellStatusRef;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.spellStatusRefListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpellStatusRef(e, component.entries);
            }
        }
    }
}

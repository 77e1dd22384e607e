/// <summary>
/// Calls the LastSpellUsed listeners of each entity whose LastSpellUsed component was added to or
/// replaced on this frame.
/// </summary>
public sealed class LastSpellUsedEventSystem : Entitas.ReactiveSystem<GameEntity> {

    readonly System.Collections.Generic.List<ILastSpellUsedListener> _listenerBuffer;

    public LastSpellUsedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new System.Collections.Generic.List<ILastSpellUsedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.LastSpellUsed)
        );
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasLastSpellUsed && entity.hasLastSpellUsedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.lastSpellUsed;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.lastSpellUsedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnLastSpellUsed(e, component.spellEntity);
            }
        }
    }
}

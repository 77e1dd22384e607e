/// <summary>
/// Calls the SpellsAttainedList listeners of each entity whose SpellsAttainedList component was
/// added to or replaced on this frame.
/// </summary>
public sealed class SpellsAttainedListEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<ISpellsAttainedListListener> _listenerBuffer;

    public SpellsAttainedListEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<ISpellsAttainedListListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.SpellsAttainedList)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasSpellsAttainedList && entity.hasSpellsAttainedListListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.spellsAttainedList;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.spellsAttainedListListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpellsAttainedList(e, component.value);
            }
        }
    }
}

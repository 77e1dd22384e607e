/// <summary>
/// Calls the SpellsAttainedListRemoved listeners of each entity whose SpellsAttainedList component
/// was removed from this frame.
/// </summary>
public sealed class SpellsAttainedListRemovedEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<ISpellsAttainedListRemovedListener> _listenerBuffer;

    public SpellsAttainedListRemovedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<ISpellsAttainedListRemovedListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Removed(GameStateMatcher.SpellsAttainedList)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return !entity.hasSpellsAttainedList && entity.hasSpellsAttainedListRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.spellsAttainedListRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpellsAttainedListRemoved(e);
            }
        }
    }
}

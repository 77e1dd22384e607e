/// <summary>
/// Calls the EquippedSpells listeners of each entity whose EquippedSpells component was added to or
/// replaced on this frame.
/// </summary>
public sealed class EquippedSpellsEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IEquippedSpellsListener> _listenerBuffer;

    public EquippedSpellsEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IEquippedSpellsListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.EquippedSpells)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasEquippedSpells && entity.hasEquippedSpellsListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.equippedSpells;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.equippedSpellsListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnEquippedSpells(e, component.catSpells, component.dogSpells);
            }
        }
    }
}

/// <summary>
/// Calls the EquippedItems listeners of each entity whose EquippedItems component was added to or
/// replaced on this frame.
/// </summary>
public sealed class EquippedItemsEventSystem : Entitas.ReactiveSystem<GameStateEntity> {

    readonly System.Collections.Generic.List<IEquippedItemsListener> _listenerBuffer;

    public EquippedItemsEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new System.Collections.Generic.List<IEquippedItemsListener>();
    }

    protected override Entitas.ICollector<GameStateEntity> GetTrigger(Entitas.IContext<GameStateEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GameStateMatcher.EquippedItems)
        );
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasEquippedItems && entity.hasEquippedItemsListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.equippedItems;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.equippedItemsListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnEquippedItems(e, component.cat, component.dog);
            }
        }
    }
}

/// <summary>
/// Calls every AnyInputSystemType listener, on whichever entity it sits, for each entity whose
/// InputSystemType component was
/// added or replaced this frame.
/// </summary>
public sealed class AnyInputSystemTypeEventSystem : Entitas.ReactiveSystem<InputEntity> {

    /// <summary>
    /// Every input entity that carries AnyInputSystemType listeners. Because the group is live, it
    /// is read afresh for each changed entity.
    /// </summary>
    readonly Entitas.IGroup<InputEntity> _listeners;
    /// <summary>
    /// Scratch list that GetEntities clears and refills, so no new list is allocated on each pass.
    /// </summary>
    readonly System.Collections.Generic.List<InputEntity> _entityBuffer;
    /// <summary>
    /// Holds a copy of one entity's listeners. A callback that adds or removes listeners changes
    /// the component's list, not this copy, so the loop over it keeps going.
    /// </summary>
    readonly System.Collections.Generic.List<IAnyInputSystemTypeListener> _listenerBuffer;

    public AnyInputSystemTypeEventSystem(Contexts contexts) : base(contexts.input) {
        _listeners = contexts.input.GetGroup(InputMatcher.AnyInputSystemTypeListener);
        _entityBuffer = new System.Collections.Generic.List<InputEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyInputSystemTypeListener>();
    }

    protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(InputMatcher.InputSystemType)
        );
    }

    protected override bool Filter(InputEntity entity) {
        // Checked again because the component may have been removed after the collector picked up
        // the entity.
        return entity.hasInputSystemType;
    }

    protected override void Execute(System.Collections.Generic.List<InputEntity> entities) {
        foreach (var e in entities) {
            // Read once per changed entity. If InputSystemType was replaced twice in one frame,
            // the collector holds the entity once, so listeners are called once with the value
            // present now.
            var component = e.inputSystemType;
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyInputSystemTypeListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyInputSystemType(e, component.value);
                }
            }
        }
    }
}

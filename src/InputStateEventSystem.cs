/// <summary>
/// Calls the InputState listeners of each entity whose InputState component was added to or
/// replaced on this frame.
/// </summary>
public sealed class InputStateEventSystem : Entitas.ReactiveSystem<InputEntity> {

    readonly System.Collections.Generic.List<IInputStateListener> _listenerBuffer;

    public InputStateEventSystem(Contexts contexts) : base(contexts.input) {
        _listenerBuffer = new System.Collections.Generic.List<IInputStateListener>();
    }

    protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(InputMatcher.InputState)
        );
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputState && entity.hasInputStateListener;
    }

    protected override void Execute(System.Collections.Generic.List<InputEntity> entities) {
        foreach (var e in entities) {
            var component = e.inputState;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.inputStateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnInputState(e, component.value);
            }
        }
    }
}

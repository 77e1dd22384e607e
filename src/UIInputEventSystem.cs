/// <summary>
/// Calls the UIInput listeners of each entity whose UIInput component was added to or replaced on
/// this frame.
/// </summary>
public sealed class UIInputEventSystem : Entitas.ReactiveSystem<GUIEntity> {

    readonly System.Collections.Generic.List<IUIInputListener> _listenerBuffer;

    public UIInputEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new System.Collections.Generic.List<IUIInputListener>();
    }

    protected override Entitas.ICollector<GUIEntity> GetTrigger(Entitas.IContext<GUIEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GUIMatcher.UIInput)
        );
    }

    protected override bool Filter(GUIEntity entity) {
        return entity.hasUIInput && entity.hasUIInputListener;
    }

    protected override void Execute(System.Collections.Generic.List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.uIInput;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.uIInputListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUIInput(e, component.playerID, component.action);
            }
        }
    }
}

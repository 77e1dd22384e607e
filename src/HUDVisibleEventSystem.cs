/// <summary>
/// Calls the HUDVisible listeners of each entity whose HUDVisible component was added to or
/// replaced on this frame.
/// </summary>
public sealed class HUDVisibleEventSystem : Entitas.ReactiveSystem<GUIEntity> {

    readonly System.Collections.Generic.List<IHUDVisibleListener> _listenerBuffer;

    public HUDVisibleEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new System.Collections.Generic.List<IHUDVisibleListener>();
    }

    protected override Entitas.ICollector<GUIEntity> GetTrigger(Entitas.IContext<GUIEntity> context) {
        return Entitas.CollectorContextExtension.CreateCollector(
            context, Entitas.TriggerOnEventMatcherExtension.Added(GUIMatcher.HUDVisible)
        );
    }

    protected override bool Filter(GUIEntity entity) {
        return entity.hasHUDVisible && entity.hasHUDVisibleListener;
    }

    protected override void Execute(System.Collections.Generic.List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.hUDVisible;
            // A copy, so that a listener may remove itself while being called.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.hUDVisibleListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnHUDVisible(e, component.value);
            }
        }
    }
}

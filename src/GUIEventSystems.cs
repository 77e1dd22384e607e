/// <summary>
/// The event systems of the GUI context, ordered by priority, then by name.
/// </summary>
public sealed class GUIEventSystems : Feature {

    public GUIEventSystems(Contexts contexts) {
        Add(new HUDVisibleEventSystem(contexts)); // priority: 0
        Add(new UIInputEventSystem(contexts)); // priority: 0
    }
}

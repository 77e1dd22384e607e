/// <summary>
/// The event systems of the Input context, ordered by priority, then by name.
/// </summary>
public sealed class InputEventSystems : Feature {

    public InputEventSystems(Contexts contexts) {
        Add(new AnyInputSystemTypeEventSystem(contexts)); // priority: 0
        Add(new InputStateEventSystem(contexts)); // priority: 0
    }
}

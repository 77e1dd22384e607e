/// <summary>
/// Where input is routed; pushed and popped through InputStateCommand.
/// </summary>
public enum InputState {
    None,
    World,
    UI,
    Menu,
    Minimap,
    FocusedWindow,
}

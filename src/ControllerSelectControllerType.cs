/// <summary>
/// Controller kind shown in the controller-select widget.
/// </summary>
public enum ControllerSelectControllerType {
    None,
    KeyboardAndMouse,
    Gamepad,
}

/// <summary>
/// Visual state of a title-menu or delete button.
/// </summary>
public enum ButtonState {
    Default,
    Enabled,
    Disabled,
    Selected,
    Unselected,
}

/// <summary>
/// Active input scheme: Touch (touch screen, or mouse pointer) or Console (Rewired controllers and
/// keyboard). The options toggle shows them in this order.
/// </summary>
public enum InputSystemType {
    Touch,
    Console,
}

/// <summary>
/// Operation on the input-state stack.
/// </summary>
public enum InputStateCommand {
    Set,
    Push,
    Pop,
}

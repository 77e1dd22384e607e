/// <summary>
/// Scene-stack operation.
/// </summary>
public enum SceneCommand {
    Bootstrap,
    Change,
    Push,
    Pop,
    Reset,
}

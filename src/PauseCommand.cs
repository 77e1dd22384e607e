/// <summary>
/// Pause or unpause command.
/// </summary>
public enum PauseCommand {
    Pause,
    Unpause,
}

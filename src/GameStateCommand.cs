/// <summary>
/// Command to the game state.
/// </summary>
public enum GameStateCommand {
    Reset,
}

/// <summary>
/// Which new-game flow the title menu is in.
/// </summary>
public enum MenuState {
    NewGame,
    NewGamePlus,
    MewGame,
    MewGamePlus,
}

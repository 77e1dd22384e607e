/// <summary>
/// Switches of the build: which features (saving, Mew Game) it offers.
/// </summary>
[System.Flags]
public enum Features {
    None = 0,
    SavedGame = 1 << 0,
    MewGame = 1 << 1,
    All = SavedGame | MewGame,
}

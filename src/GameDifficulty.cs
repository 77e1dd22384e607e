/// <summary>
/// Difficulty chosen for a save. Count is the number of difficulties.
/// </summary>
public enum GameDifficulty {
    Story,
    Normal,
    Count,
}

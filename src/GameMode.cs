/// <summary>
/// Single player (the partner is AI-driven) or two-player co-op.
/// </summary>
public enum GameMode {
    SinglePlayer,
    TwoPlayer,
}

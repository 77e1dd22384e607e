/// <summary>
/// Whether an interaction needs both players in co-op.
/// </summary>
[System.Flags]
public enum TwoPlayerModeFlags {
    None = 0,
    RequiresBothPlayers = 1 << 0,
}

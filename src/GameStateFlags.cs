/// <summary>
/// Game-wide switches of the game state.
/// </summary>
[System.Flags]
public enum GameStateFlags {
    None = 0,
    TriggersOff = 1 << 0,
    CannotInteract = 1 << 1,
    MonsterChestOff = 1 << 2,
}

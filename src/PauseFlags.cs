/// <summary>
/// What a pause stops: monster AI (Half: the world waits behind a panel) and also time (Full).
/// </summary>
[System.Flags]
public enum PauseFlags {
    None = 0,
    TimeScale = 1 << 0,
    MonsterAI = 1 << 1,
    Half = MonsterAI,
    Full = Half | TimeScale,
}

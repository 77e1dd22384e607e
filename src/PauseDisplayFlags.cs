/// <summary>
/// Display-related pause bits.
/// </summary>
[System.Flags]
public enum PauseDisplayFlags {
}

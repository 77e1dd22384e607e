/// <summary>
/// Save-format version numbers that callers compare with SavedGame.Metadata.version.
/// </summary>
public static class SaveFileVersion {
    /// <summary>Stamped by the cloud manager on a save that holds unreadable (DEADBEEF) data.</summary>
    public const int ERROR = 1337;
}

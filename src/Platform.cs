/// <summary>
/// Target platform the build runs on.
/// </summary>
public enum Platform {
    Unsupported,
    Windows,
    MacOS,
    iOS,
    tvOS,
    Android,
    Switch,
    PS4,
    XboxOne,
}

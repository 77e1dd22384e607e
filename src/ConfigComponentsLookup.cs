/// <summary>
/// Gives each Config component a fixed integer index that the entity, context and matcher accessors
/// use. The componentNames and componentTypes arrays are read at those same indices, so an index,
/// its name and its type must stay in step. TotalComponents sets how many component slots each
/// entity gets.
/// </summary>
public static class ConfigComponentsLookup {
    public const int CameraPreset = 0;
    public const int Device = 1;
    public const int GameConfig = 2;
    public const int GraphicsSettings = 3;
    public const int Platform = 4;
    public const int RestartMewGame = 5;

    public const int TotalComponents = 6;

    public static readonly string[] componentNames = {
        "CameraPreset",
        "Device",
        "GameConfig",
        "GraphicsSettings",
        "Platform",
        "RestartMewGame"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(CameraPresetComponent),
        typeof(DeviceComponent),
        typeof(GameConfigComponent),
        typeof(GraphicsSettingsComponent),
        typeof(PlatformComponent),
        typeof(RestartMewGameComponent)
    };
}

/// <summary>
/// Gives ConfigEntity typed access to its six components. Each getter casts the component stored at
/// its lookup index, and each has-check tests that index. Add and Replace build a component through
/// CreateComponent, set its field and pass it to the base entity methods. The singleton helpers in
/// ConfigContext call these Add and Replace methods.
/// </summary>
public sealed class ConfigEntity : Entitas.Entity {
    /// <summary>
    /// GetComponent throws when the component is absent rather than returning null, so check
    /// hasCameraPreset before reading.
    /// </summary>
    public CameraPresetComponent cameraPreset { get { return (CameraPresetComponent)GetComponent(ConfigComponentsLookup.CameraPreset); } }
    public bool hasCameraPreset { get { return HasComponent(ConfigComponentsLookup.CameraPreset); } }

    public void AddCameraPreset(CatQuest.Data.CameraPreset newValue) {
        var index = ConfigComponentsLookup.CameraPreset;
        // CreateComponent may hand back a reused instance from the pool for this index, so every
        // field must be assigned before the component is added.
        var component = (CameraPresetComponent)CreateComponent(index, typeof(CameraPresetComponent));
        component.value = newValue;
        // AddComponent throws if the entity already has a CameraPreset; call ReplaceCameraPreset
        // to overwrite one.
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a fresh component instead of mutating the current one. This lets ReplaceComponent
    /// raise its replace event with both the old and new instances, and it also adds the component
    /// if it was missing.
    /// </summary>
    public void ReplaceCameraPreset(CatQuest.Data.CameraPreset newValue) {
        var index = ConfigComponentsLookup.CameraPreset;
        var component = (CameraPresetComponent)CreateComponent(index, typeof(CameraPresetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraPreset() {
        // Throws if the component is absent.
        RemoveComponent(ConfigComponentsLookup.CameraPreset);
    }

    /// <summary>
    /// Device accessors repeat the CameraPreset pattern at index 1.
    /// </summary>
    public DeviceComponent device { get { return (DeviceComponent)GetComponent(ConfigComponentsLookup.Device); } }
    public bool hasDevice { get { return HasComponent(ConfigComponentsLookup.Device); } }

    /// <summary>
    /// AddDevice throws when a Device is already present, like AddCameraPreset.
    /// </summary>
    public void AddDevice(Device newValue) {
        var index = ConfigComponentsLookup.Device;
        var component = (DeviceComponent)CreateComponent(index, typeof(DeviceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDevice(Device newValue) {
        var index = ConfigComponentsLookup.Device;
        var component = (DeviceComponent)CreateComponent(index, typeof(DeviceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDevice() {
        RemoveComponent(ConfigComponentsLookup.Device);
    }

    /// <summary>
    /// GameConfig accessors repeat the pattern at index 2, storing a GameConfigData.
    /// </summary>
    public GameConfigComponent gameConfig { get { return (GameConfigComponent)GetComponent(ConfigComponentsLookup.GameConfig); } }
    public bool hasGameConfig { get { return HasComponent(ConfigComponentsLookup.GameConfig); } }

    public void AddGameConfig(GameConfigData newValue) {
        var index = ConfigComponentsLookup.GameConfig;
        var component = (GameConfigComponent)CreateComponent(index, typeof(GameConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing goes through a newly created component, so an earlier GameConfigComponent
    /// reference is not changed.
    /// </summary>
    public void ReplaceGameConfig(GameConfigData newValue) {
        var index = ConfigComponentsLookup.GameConfig;
        var component = (GameConfigComponent)CreateComponent(index, typeof(GameConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameConfig() {
        RemoveComponent(ConfigComponentsLookup.GameConfig);
    }

    /// <summary>
    /// GraphicsSettings accessors repeat the pattern at index 3.
    /// </summary>
    public GraphicsSettingsComponent graphicsSettings { get { return (GraphicsSettingsComponent)GetComponent(ConfigComponentsLookup.GraphicsSettings); } }
    public bool hasGraphicsSettings { get { return HasComponent(ConfigComponentsLookup.GraphicsSettings); } }

    public void AddGraphicsSettings(CatQuest.Data.GraphicsSettingsPreset newValue) {
        var index = ConfigComponentsLookup.GraphicsSettings;
        var component = (GraphicsSettingsComponent)CreateComponent(index, typeof(GraphicsSettingsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGraphicsSettings(CatQuest.Data.GraphicsSettingsPreset newValue) {
        var index = ConfigComponentsLookup.GraphicsSettings;
        var component = (GraphicsSettingsComponent)CreateComponent(index, typeof(GraphicsSettingsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGraphicsSettings() {
        RemoveComponent(ConfigComponentsLookup.GraphicsSettings);
    }

    /// <summary>
    /// Platform accessors repeat the pattern at index 4.
    /// </summary>
    public PlatformComponent platform { get { return (PlatformComponent)GetComponent(ConfigComponentsLookup.Platform); } }
    public bool hasPlatform { get { return HasComponent(ConfigComponentsLookup.Platform); } }

    public void AddPlatform(Platform newValue) {
        var index = ConfigComponentsLookup.Platform;
        var component = (PlatformComponent)CreateComponent(index, typeof(PlatformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlatform(Platform newValue) {
        var index = ConfigComponentsLookup.Platform;
        var component = (PlatformComponent)CreateComponent(index, typeof(PlatformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlatform() {
        RemoveComponent(ConfigComponentsLookup.Platform);
    }

    /// <summary>
    /// RestartMewGame sits at index 5; unlike the others, its data lives in savedGame.
    /// </summary>
    public RestartMewGameComponent restartMewGame { get { return (RestartMewGameComponent)GetComponent(ConfigComponentsLookup.RestartMewGame); } }
    public bool hasRestartMewGame { get { return HasComponent(ConfigComponentsLookup.RestartMewGame); } }

    public void AddRestartMewGame(SavedGame newSavedGame) {
        var index = ConfigComponentsLookup.RestartMewGame;
        var component = (RestartMewGameComponent)CreateComponent(index, typeof(RestartMewGameComponent));
        // Assigned before AddComponent so that observers of the add event see the SavedGame
        // already set.
        component.savedGame = newSavedGame;
        AddComponent(index, component);
    }

    public void ReplaceRestartMewGame(SavedGame newSavedGame) {
        var index = ConfigComponentsLookup.RestartMewGame;
        var component = (RestartMewGameComponent)CreateComponent(index, typeof(RestartMewGameComponent));
        // Replaces the component or adds it if absent.
        component.savedGame = newSavedGame;
        ReplaceComponent(index, component);
    }

    public void RemoveRestartMewGame() {
        RemoveComponent(ConfigComponentsLookup.RestartMewGame);
    }
}

/// <summary>
/// Treats each of the six Config components as a singleton in this context. For each one, it finds
/// the single entity whose group matches that component and exposes that entity's value. Set
/// creates the entity and throws if one already exists. Replace updates the entity or creates it.
/// Remove destroys the whole entity. Groups come from ConfigMatcher, and the constructor sizes the
/// context from ConfigComponentsLookup.
/// </summary>
public sealed class ConfigContext : Entitas.Context<ConfigEntity> {
    /// <summary>
    /// GetSingleEntity returns null when the group is empty and throws if more than one entity
    /// carries the component, so the singleton rule is enforced on every read.
    /// </summary>
    public ConfigEntity cameraPresetEntity { get { return GetGroup(ConfigMatcher.CameraPreset).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the entity without a check, so reading this while hasCameraPreset is false
    /// throws a NullReferenceException; test hasCameraPreset first.
    /// </summary>
    public CameraPresetComponent cameraPreset { get { return cameraPresetEntity.cameraPreset; } }
    public bool hasCameraPreset { get { return cameraPresetEntity != null; } }

    /// <summary>
    /// Precondition: no entity in the context may already carry CameraPreset. The check runs before
    /// CreateEntity, so a failed call leaves nothing behind.
    /// </summary>
    public ConfigEntity SetCameraPreset(CatQuest.Data.CameraPreset newValue) {
        if (hasCameraPreset) {
            throw new Entitas.EntitasException("Could not set CameraPreset!\n" + this + " already has an entity with CameraPresetComponent!",
                "You should check if the context already has a cameraPresetEntity before setting it or use context.ReplaceCameraPreset().");
        }
        // The new entity carries only this one component, which is why the other accessors can
        // find it through its own group.
        var entity = CreateEntity();
        entity.AddCameraPreset(newValue);
        return entity;
    }

    /// <summary>
    /// Use this when it is unknown whether the singleton exists. With no entity it goes through
    /// SetCameraPreset; otherwise it swaps the component on the existing entity, which keeps that
    /// entity's identity.
    /// </summary>
    public void ReplaceCameraPreset(CatQuest.Data.CameraPreset newValue) {
        var entity = cameraPresetEntity;
        if (entity == null) {
            entity = SetCameraPreset(newValue);
        } else {
            entity.ReplaceCameraPreset(newValue);
        }
    }

    public void RemoveCameraPreset() {
        // Destroys the entity, not just the component. It needs an entity to exist, because a null
        // result from the getter is dereferenced here.
        cameraPresetEntity.Destroy();
    }

    /// <summary>
    /// Device follows the same singleton pattern: lookup by group, Set throws on a duplicate,
    /// Replace updates or creates, Remove destroys the entity.
    /// </summary>
    public ConfigEntity deviceEntity { get { return GetGroup(ConfigMatcher.Device).GetSingleEntity(); } }
    public DeviceComponent device { get { return deviceEntity.device; } }
    public bool hasDevice { get { return deviceEntity != null; } }

    public ConfigEntity SetDevice(Device newValue) {
        if (hasDevice) {
            throw new Entitas.EntitasException("Could not set Device!\n" + this + " already has an entity with DeviceComponent!",
                "You should check if the context already has a deviceEntity before setting it or use context.ReplaceDevice().");
        }
        var entity = CreateEntity();
        entity.AddDevice(newValue);
        return entity;
    }

    public void ReplaceDevice(Device newValue) {
        var entity = deviceEntity;
        if (entity == null) {
            entity = SetDevice(newValue);
        } else {
            entity.ReplaceDevice(newValue);
        }
    }

    public void RemoveDevice() {
        deviceEntity.Destroy();
    }

    /// <summary>
    /// GameConfig follows the same singleton pattern; gameConfig throws if no entity holds a
    /// GameConfigData.
    /// </summary>
    public ConfigEntity gameConfigEntity { get { return GetGroup(ConfigMatcher.GameConfig).GetSingleEntity(); } }
    public GameConfigComponent gameConfig { get { return gameConfigEntity.gameConfig; } }
    public bool hasGameConfig { get { return gameConfigEntity != null; } }

    public ConfigEntity SetGameConfig(GameConfigData newValue) {
        if (hasGameConfig) {
            throw new Entitas.EntitasException("Could not set GameConfig!\n" + this + " already has an entity with GameConfigComponent!",
                "You should check if the context already has a gameConfigEntity before setting it or use context.ReplaceGameConfig().");
        }
        var entity = CreateEntity();
        entity.AddGameConfig(newValue);
        return entity;
    }

    public void ReplaceGameConfig(GameConfigData newValue) {
        var entity = gameConfigEntity;
        if (entity == null) {
            entity = SetGameConfig(newValue);
        } else {
            entity.ReplaceGameConfig(newValue);
        }
    }

    public void RemoveGameConfig() {
        gameConfigEntity.Destroy();
    }

    /// <summary>
    /// GraphicsSettings follows the same singleton pattern, keyed by the GraphicsSettings matcher.
    /// </summary>
    public ConfigEntity graphicsSettingsEntity { get { return GetGroup(ConfigMatcher.GraphicsSettings).GetSingleEntity(); } }
    public GraphicsSettingsComponent graphicsSettings { get { return graphicsSettingsEntity.graphicsSettings; } }
    public bool hasGraphicsSettings { get { return graphicsSettingsEntity != null; } }

    public ConfigEntity SetGraphicsSettings(CatQuest.Data.GraphicsSettingsPreset newValue) {
        if (hasGraphicsSettings) {
            throw new Entitas.EntitasException("Could not set GraphicsSettings!\n" + this + " already has an entity with GraphicsSettingsComponent!",
                "You should check if the context already has a graphicsSettingsEntity before setting it or use context.ReplaceGraphicsSettings().");
        }
        var entity = CreateEntity();
        entity.AddGraphicsSettings(newValue);
        return entity;
    }

    public void ReplaceGraphicsSettings(CatQuest.Data.GraphicsSettingsPreset newValue) {
        var entity = graphicsSettingsEntity;
        if (entity == null) {
            entity = SetGraphicsSettings(newValue);
        } else {
            entity.ReplaceGraphicsSettings(newValue);
        }
    }

    public void RemoveGraphicsSettings() {
        graphicsSettingsEntity.Destroy();
    }

    /// <summary>
    /// Platform follows the same singleton pattern, keyed by the Platform matcher.
    /// </summary>
    public ConfigEntity platformEntity { get { return GetGroup(ConfigMatcher.Platform).GetSingleEntity(); } }
    public PlatformComponent platform { get { return platformEntity.platform; } }
    public bool hasPlatform { get { return platformEntity != null; } }

    public ConfigEntity SetPlatform(Platform newValue) {
        if (hasPlatform) {
            throw new Entitas.EntitasException("Could not set Platform!\n" + this + " already has an entity with PlatformComponent!",
                "You should check if the context already has a platformEntity before setting it or use context.ReplacePlatform().");
        }
        var entity = CreateEntity();
        entity.AddPlatform(newValue);
        return entity;
    }

    public void ReplacePlatform(Platform newValue) {
        var entity = platformEntity;
        if (entity == null) {
            entity = SetPlatform(newValue);
        } else {
            entity.ReplacePlatform(newValue);
        }
    }

    public void RemovePlatform() {
        platformEntity.Destroy();
    }

    /// <summary>
    /// RestartMewGame follows the same singleton pattern, but its component stores the value in a
    /// field named savedGame rather than value.
    /// </summary>
    public ConfigEntity restartMewGameEntity { get { return GetGroup(ConfigMatcher.RestartMewGame).GetSingleEntity(); } }
    public RestartMewGameComponent restartMewGame { get { return restartMewGameEntity.restartMewGame; } }
    public bool hasRestartMewGame { get { return restartMewGameEntity != null; } }

    /// <summary>
    /// Throws if a RestartMewGame entity already exists; otherwise it creates one holding the given
    /// SavedGame.
    /// </summary>
    public ConfigEntity SetRestartMewGame(SavedGame newSavedGame) {
        if (hasRestartMewGame) {
            throw new Entitas.EntitasException("Could not set RestartMewGame!\n" + this + " already has an entity with RestartMewGameComponent!",
                "You should check if the context already has a restartMewGameEntity before setting it or use context.ReplaceRestartMewGame().");
        }
        var entity = CreateEntity();
        entity.AddRestartMewGame(newSavedGame);
        return entity;
    }

    public void ReplaceRestartMewGame(SavedGame newSavedGame) {
        var entity = restartMewGameEntity;
        if (entity == null) {
            entity = SetRestartMewGame(newSavedGame);
        } else {
            entity.ReplaceRestartMewGame(newSavedGame);
        }
    }

    /// <summary>
    /// Destroys the entity that carries RestartMewGame, and fails if none exists.
    /// </summary>
    public void RemoveRestartMewGame() {
        restartMewGameEntity.Destroy();
    }

    /// <summary>
    /// Passes the component count (6) and a starting creation index of 0 to the base. The
    /// ContextInfo gets the name and type arrays for error messages and tooling. The factories give
    /// each entity an UnsafeAERC reference counter, which counts retains without tracking owners,
    /// and create plain ConfigEntity instances.
    /// </summary>
    public ConfigContext()
        : base(
            ConfigComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Config",
                ConfigComponentsLookup.componentNames,
                ConfigComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.UnsafeAERC(),
            () => new ConfigEntity()
        ) {
    }
}

/// <summary>
/// Keeps the Framework entities and gives ten components a one-entity-per-context accessor set
/// each: an entity getter, a component getter, a has-check, and Set, Replace and Remove. Every
/// entity getter passes the matching FrameworkMatcher property to GetGroup, and GetSingleEntity
/// turns that group into null when it is empty, its entity when it holds one, and an exception when
/// it holds more. Set creates a fresh entity for the component, Replace updates the existing entity
/// or falls back to Set, and Remove destroys that entity. Call the has-check before reading a
/// component, because the component getters dereference the entity directly.
/// </summary>
public sealed class FrameworkContext : Entitas.Context<FrameworkEntity> {

    /// <summary>
    /// Passes 25 as the component count, which must cover the indices 0 to 24 that FrameworkMatcher
    /// uses, and 0 as the first creation index given to new entities. ContextInfo supplies the
    /// component names and types the context uses to label components. UnsafeAERC counts entity
    /// retains without recording owners. The last lambda is the factory called when no pooled
    /// entity is free for reuse.
    /// </summary>
    public FrameworkContext()
        : base(
            25,
            0,
            new Entitas.ContextInfo(
                "Framework",
                FrameworkComponentsLookup.componentNames,
                FrameworkComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.UnsafeAERC(),
            () => new FrameworkEntity()
        ) {
    }

    // CameraService

    public FrameworkEntity cameraServiceEntity { get { return GetGroup(FrameworkMatcher.CameraService).GetSingleEntity(); } }
    /// <summary>
    /// Reads the component straight off the entity, so with no CameraService entity this throws a
    /// NullReferenceException; test hasCameraService first.
    /// </summary>
    public CameraServiceComponent cameraService { get { return cameraServiceEntity.cameraService; } }
    /// <summary>
    /// Relies on GetSingleEntity returning null for an empty group; with two or more CameraService
    /// entities it throws rather than answering true.
    /// </summary>
    public bool hasCameraService { get { return cameraServiceEntity != null; } }

    /// <summary>
    /// Creates a brand-new entity just for this component and returns it, so the caller can keep
    /// the reference or add further components to it.
    /// </summary>
    public FrameworkEntity SetCameraService(ICameraService newValue) {
        // Setting twice is an error by design here; ReplaceCameraService is the call that handles
        // both the first set and later updates.
        if (hasCameraService) {
            throw new Entitas.EntitasException("Could not set CameraService!\n" + this + " already has an entity with CameraServiceComponent!",
                "You should check if the context already has a cameraServiceEntity before setting it or use context.ReplaceCameraService().");
        }
        var entity = CreateEntity();
        entity.AddCameraService(newValue);
        return entity;
    }

    /// <summary>
    /// Works as an upsert: with an empty group it delegates to SetCameraService, whose has-check
    /// then passes. Otherwise it changes the value on the existing entity, keeping that entity and
    /// any other components it carries.
    /// </summary>
    public void ReplaceCameraService(ICameraService newValue) {
        var entity = cameraServiceEntity;
        if (entity == null) {
            entity = SetCameraService(newValue);
        } else {
            entity.ReplaceCameraService(newValue);
        }
    }

    /// <summary>
    /// Destroys the whole entity, not only this component, so anything else added to it goes too.
    /// With no entity set, the getter yields null and this call throws a NullReferenceException.
    /// </summary>
    public void RemoveCameraService() {
        cameraServiceEntity.Destroy();
    }

    // Features

    public FrameworkEntity featuresEntity { get { return GetGroup(FrameworkMatcher.Features).GetSingleEntity(); } }
    public FeaturesComponent features { get { return featuresEntity.features; } }
    public bool hasFeatures { get { return featuresEntity != null; } }

    /// <summary>
    /// Example: calling SetFeatures twice with no RemoveFeatures between makes the second call
    /// throw EntitasException, and the first entity stays as it was.
    /// </summary>
    public FrameworkEntity SetFeatures(Features newValue) {
        if (hasFeatures) {
            throw new Entitas.EntitasException("Could not set Features!\n" + this + " already has an entity with FeaturesComponent!",
                "You should check if the context already has a featuresEntity before setting it or use context.ReplaceFeatures().");
        }
        var entity = CreateEntity();
        entity.AddFeatures(newValue);
        return entity;
    }

    /// <summary>
    /// Example: on an empty context the first ReplaceFeatures creates the entity through
    /// SetFeatures and the second updates that same entity, so only one entity ever matches
    /// Features.
    /// </summary>
    public void ReplaceFeatures(Features newValue) {
        var entity = featuresEntity;
        if (entity == null) {
            entity = SetFeatures(newValue);
        } else {
            entity.ReplaceFeatures(newValue);
        }
    }

    /// <summary>
    /// Afterwards hasFeatures is false, and a later SetFeatures may create a new entity without
    /// throwing.
    /// </summary>
    public void RemoveFeatures() {
        featuresEntity.Destroy();
    }

    // FileSystemService

    public FrameworkEntity fileSystemServiceEntity { get { return GetGroup(FrameworkMatcher.FileSystemService).GetSingleEntity(); } }
    /// <summary>
    /// GetGroup hands back the context's cached group for this matcher, and the group caches its
    /// single entity until its contents change, so repeated reads stay cheap.
    /// </summary>
    public FileSystemServiceComponent fileSystemService { get { return fileSystemServiceEntity.fileSystemService; } }
    public bool hasFileSystemService { get { return fileSystemServiceEntity != null; } }

    /// <summary>
    /// Any reader of fileSystemService that runs before this or ReplaceFileSystemService meets a
    /// null entity.
    /// </summary>
    public FrameworkEntity SetFileSystemService(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        if (hasFileSystemService) {
            throw new Entitas.EntitasException("Could not set FileSystemService!\n" + this + " already has an entity with FileSystemServiceComponent!",
                "You should check if the context already has a fileSystemServiceEntity before setting it or use context.ReplaceFileSystemService().");
        }
        var entity = CreateEntity();
        entity.AddFileSystemService(newValue);
        return entity;
    }

    public void ReplaceFileSystemService(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        var entity = fileSystemServiceEntity;
        if (entity == null) {
            entity = SetFileSystemService(newValue);
        } else {
            entity.ReplaceFileSystemService(newValue);
        }
    }

    public void RemoveFileSystemService() {
        fileSystemServiceEntity.Destroy();
    }

    // GameObjectPoolService

    public FrameworkEntity gameObjectPoolServiceEntity { get { return GetGroup(FrameworkMatcher.GameObjectPoolService).GetSingleEntity(); } }
    public GameObjectPoolServiceComponent gameObjectPoolService { get { return gameObjectPoolServiceEntity.gameObjectPoolService; } }
    public bool hasGameObjectPoolService { get { return gameObjectPoolServiceEntity != null; } }

    public FrameworkEntity SetGameObjectPoolService(IGameObjectPoolService newValue) {
        if (hasGameObjectPoolService) {
            throw new Entitas.EntitasException("Could not set GameObjectPoolService!\n" + this + " already has an entity with GameObjectPoolServiceComponent!",
                "You should check if the context already has a gameObjectPoolServiceEntity before setting it or use context.ReplaceGameObjectPoolService().");
        }
        var entity = CreateEntity();
        entity.AddGameObjectPoolService(newValue);
        return entity;
    }

    /// <summary>
    /// Replacing keeps the entity's identity, so a reference taken earlier from
    /// gameObjectPoolServiceEntity still points at the entity holding the current value.
    /// </summary>
    public void ReplaceGameObjectPoolService(IGameObjectPoolService newValue) {
        var entity = gameObjectPoolServiceEntity;
        if (entity == null) {
            entity = SetGameObjectPoolService(newValue);
        } else {
            entity.ReplaceGameObjectPoolService(newValue);
        }
    }

    /// <summary>
    /// A reference kept from gameObjectPoolServiceEntity refers to a destroyed entity after this
    /// call and no longer carries the component.
    /// </summary>
    public void RemoveGameObjectPoolService() {
        gameObjectPoolServiceEntity.Destroy();
    }

    // ParticleSystemService

    public FrameworkEntity particleSystemServiceEntity { get { return GetGroup(FrameworkMatcher.ParticleSystemService).GetSingleEntity(); } }
    public ParticleSystemServiceComponent particleSystemService { get { return particleSystemServiceEntity.particleSystemService; } }
    public bool hasParticleSystemService { get { return particleSystemServiceEntity != null; } }

    /// <summary>
    /// The check throws before CreateEntity runs, so a rejected call leaves the context's entities
    /// unchanged.
    /// </summary>
    public FrameworkEntity SetParticleSystemService(IParticleSystemService newValue) {
        if (hasParticleSystemService) {
            throw new Entitas.EntitasException("Could not set ParticleSystemService!\n" + this + " already has an entity with ParticleSystemServiceComponent!",
                "You should check if the context already has a particleSystemServiceEntity before setting it or use context.ReplaceParticleSystemService().");
        }
        var entity = CreateEntity();
        entity.AddParticleSystemService(newValue);
        return entity;
    }

    public void ReplaceParticleSystemService(IParticleSystemService newValue) {
        var entity = particleSystemServiceEntity;
        if (entity == null) {
            entity = SetParticleSystemService(newValue);
        } else {
            entity.ReplaceParticleSystemService(newValue);
        }
    }

    public void RemoveParticleSystemService() {
        particleSystemServiceEntity.Destroy();
    }

    // SavedSettings

    public FrameworkEntity savedSettingsEntity { get { return GetGroup(FrameworkMatcher.SavedSettings).GetSingleEntity(); } }
    public SavedSettingsComponent savedSettings { get { return savedSettingsEntity.savedSettings; } }
    public bool hasSavedSettings { get { return savedSettingsEntity != null; } }

    /// <summary>
    /// Inside this class the bare name SavedSettings is the value type of the parameter, not the
    /// FrameworkMatcher property of the same name, which is why the matcher is written with its
    /// class prefix.
    /// </summary>
    public FrameworkEntity SetSavedSettings(SavedSettings newValue) {
        if (hasSavedSettings) {
            throw new Entitas.EntitasException("Could not set SavedSettings!\n" + this + " already has an entity with SavedSettingsComponent!",
                "You should check if the context already has a savedSettingsEntity before setting it or use context.ReplaceSavedSettings().");
        }
        var entity = CreateEntity();
        entity.AddSavedSettings(newValue);
        return entity;
    }

    public void ReplaceSavedSettings(SavedSettings newValue) {
        var entity = savedSettingsEntity;
        if (entity == null) {
            entity = SetSavedSettings(newValue);
        } else {
            entity.ReplaceSavedSettings(newValue);
        }
    }

    public void RemoveSavedSettings() {
        savedSettingsEntity.Destroy();
    }

    // SceneManagementService

    public FrameworkEntity sceneManagementServiceEntity { get { return GetGroup(FrameworkMatcher.SceneManagementService).GetSingleEntity(); } }
    public SceneManagementServiceComponent sceneManagementService { get { return sceneManagementServiceEntity.sceneManagementService; } }
    public bool hasSceneManagementService { get { return sceneManagementServiceEntity != null; } }

    public FrameworkEntity SetSceneManagementService(ISceneManagementService newValue) {
        if (hasSceneManagementService) {
            throw new Entitas.EntitasException("Could not set SceneManagementService!\n" + this + " already has an entity with SceneManagementServiceComponent!",
                "You should check if the context already has a sceneManagementServiceEntity before setting it or use context.ReplaceSceneManagementService().");
        }
        var entity = CreateEntity();
        entity.AddSceneManagementService(newValue);
        return entity;
    }

    public void ReplaceSceneManagementService(ISceneManagementService newValue) {
        var entity = sceneManagementServiceEntity;
        if (entity == null) {
            entity = SetSceneManagementService(newValue);
        } else {
            entity.ReplaceSceneManagementService(newValue);
        }
    }

    public void RemoveSceneManagementService() {
        sceneManagementServiceEntity.Destroy();
    }

    // SceneTransition

    public FrameworkEntity sceneTransitionEntity { get { return GetGroup(FrameworkMatcher.SceneTransition).GetSingleEntity(); } }
    /// <summary>
    /// Unlike the service sections, this component is set from a float progress value rather than
    /// an object.
    /// </summary>
    public SceneTransitionComponent sceneTransition { get { return sceneTransitionEntity.sceneTransition; } }
    public bool hasSceneTransition { get { return sceneTransitionEntity != null; } }

    /// <summary>
    /// No range check happens here, so the float passes on to AddSceneTransition whatever its
    /// value.
    /// </summary>
    public FrameworkEntity SetSceneTransition(float newProgress) {
        if (hasSceneTransition) {
            throw new Entitas.EntitasException("Could not set SceneTransition!\n" + this + " already has an entity with SceneTransitionComponent!",
                "You should check if the context already has a sceneTransitionEntity before setting it or use context.ReplaceSceneTransition().");
        }
        var entity = CreateEntity();
        entity.AddSceneTransition(newProgress);
        return entity;
    }

    /// <summary>
    /// Example: ReplaceSceneTransition(0.5f) on an empty context creates the entity with 0.5, and a
    /// later ReplaceSceneTransition(1f) passes 1 to that same entity's ReplaceSceneTransition.
    /// </summary>
    public void ReplaceSceneTransition(float newProgress) {
        var entity = sceneTransitionEntity;
        if (entity == null) {
            entity = SetSceneTransition(newProgress);
        } else {
            entity.ReplaceSceneTransition(newProgress);
        }
    }

    public void RemoveSceneTransition() {
        sceneTransitionEntity.Destroy();
    }

    // SceneType

    public FrameworkEntity sceneTypeEntity { get { return GetGroup(FrameworkMatcher.SceneType).GetSingleEntity(); } }
    public SceneTypeComponent sceneType { get { return sceneTypeEntity.sceneType; } }
    public bool hasSceneType { get { return sceneTypeEntity != null; } }

    public FrameworkEntity SetSceneType(SceneType newValue) {
        if (hasSceneType) {
            throw new Entitas.EntitasException("Could not set SceneType!\n" + this + " already has an entity with SceneTypeComponent!",
                "You should check if the context already has a sceneTypeEntity before setting it or use context.ReplaceSceneType().");
        }
        var entity = CreateEntity();
        entity.AddSceneType(newValue);
        return entity;
    }

    public void ReplaceSceneType(SceneType newValue) {
        var entity = sceneTypeEntity;
        if (entity == null) {
            entity = SetSceneType(newValue);
        } else {
            entity.ReplaceSceneType(newValue);
        }
    }

    public void RemoveSceneType() {
        sceneTypeEntity.Destroy();
    }

    // TimeService

    public FrameworkEntity timeServiceEntity { get { return GetGroup(FrameworkMatcher.TimeService).GetSingleEntity(); } }
    public TimeServiceComponent timeService { get { return timeServiceEntity.timeService; } }
    public bool hasTimeService { get { return timeServiceEntity != null; } }

    /// <summary>
    /// Example: on an empty context this returns the new entity; hasTimeService is then true and
    /// timeService reads the component from it.
    /// </summary>
    public FrameworkEntity SetTimeService(ITimeService newValue) {
        if (hasTimeService) {
            throw new Entitas.EntitasException("Could not set TimeService!\n" + this + " already has an entity with TimeServiceComponent!",
                "You should check if the context already has a timeServiceEntity before setting it or use context.ReplaceTimeService().");
        }
        var entity = CreateEntity();
        entity.AddTimeService(newValue);
        return entity;
    }

    public void ReplaceTimeService(ITimeService newValue) {
        var entity = timeServiceEntity;
        if (entity == null) {
            entity = SetTimeService(newValue);
        } else {
            entity.ReplaceTimeService(newValue);
        }
    }

    public void RemoveTimeService() {
        timeServiceEntity.Destroy();
    }
}

/// <summary>
/// Holds the World entities and treats each of its four components as a context-wide singleton: at
/// most one entity may carry CloudFaderManager, MinimapFaderManager, SunrayFader or Water. Each
/// accessor finds that entity through a group built from the matching WorldMatcher property, so the
/// group is queried again on every read. Set creates the entity and refuses if one exists. Replace
/// hands off to Set or to the entity's own Replace. Remove destroys the whole entity. Values are
/// stored through WorldEntity's Add and Replace methods.
/// </summary>
public sealed class WorldContext :Entitas.Context<WorldEntity>{

    /// <summary>
    /// Gives every entity TotalComponents (4) slots and starts creation indices at 0. Passes the
    /// lookup names and types as context info, gives each entity an UnsafeAERC reference counter,
    /// and creates entities as WorldEntity so the typed accessors work.
    /// </summary>
    public WorldContext()
        : base(
            WorldComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "World",
                WorldComponentsLookup.componentNames,
                WorldComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.UnsafeAERC(),
            () => new WorldEntity()
        ) {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity has the component and throws when more than one
    /// does; Set below prevents creating a second one.
    /// </summary>
    public WorldEntity cloudFaderManagerEntity { get { return GetGroup(WorldMatcher.CloudFaderManager).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the entity directly, so reading this with no CloudFaderManager entity throws
    /// NullReferenceException; check hasCloudFaderManager first.
    /// </summary>
    public CloudFaderManagerComponent cloudFaderManager { get { return cloudFaderManagerEntity.cloudFaderManager; } }
    /// <summary>
    /// True exactly when one entity holds the component, since the null case is the only "absent"
    /// result.
    /// </summary>
    public bool hasCloudFaderManager { get { return cloudFaderManagerEntity != null; } }

    /// <summary>
    /// Creates a fresh entity carrying only this component and returns it. Throws EntitasException
    /// when one already exists, so code that may run twice should call ReplaceCloudFaderManager.
    /// </summary>
    public WorldEntity SetCloudFaderManager(CloudFaderManager newValue) {
        if (hasCloudFaderManager) {
            throw new Entitas.EntitasException("Could not set CloudFaderManager!\n" + this + " already has an entity with CloudFaderManagerComponent!",
                "You should check if the context already has a cloudFaderManagerEntity before setting it or use context.ReplaceCloudFaderManager().");
        }
        var entity = CreateEntity();
        entity.AddCloudFaderManager(newValue);
        return entity;
    }

    /// <summary>
    /// Acts as an upsert. With no existing entity it creates one through SetCloudFaderManager;
    /// otherwise it swaps the value on the existing entity, which keeps that entity and any other
    /// components on it.
    /// </summary>
    public void ReplaceCloudFaderManager(CloudFaderManager newValue) {
        var entity = cloudFaderManagerEntity;
        if (entity == null) {
            entity = SetCloudFaderManager(newValue);
        } else {
            entity.ReplaceCloudFaderManager(newValue);
        }
    }

    /// <summary>
    /// Destroys the entity, not just the component, so any other components added to it go too.
    /// With no such entity this throws NullReferenceException.
    /// </summary>
    public void RemoveCloudFaderManager() {
        cloudFaderManagerEntity.Destroy();
    }

    /// <summary>
    /// MinimapFaderManager, SunrayFader and Water repeat the CloudFaderManager pattern, each with
    /// its own group and its own one-entity rule.
    /// </summary>
    public WorldEntity minimapFaderManagerEntity { get { return GetGroup(WorldMatcher.MinimapFaderManager).GetSingleEntity(); } }
    public MinimapFaderManagerComponent minimapFaderManager { get { return minimapFaderManagerEntity.minimapFaderManager; } }
    public bool hasMinimapFaderManager { get { return minimapFaderManagerEntity != null; } }

    public WorldEntity SetMinimapFaderManager(MinimapFaderManager newValue) {
        if (hasMinimapFaderManager) {
            throw new Entitas.EntitasException("Could not set MinimapFaderManager!\n" + this + " already has an entity with MinimapFaderManagerComponent!",
                "You should check if the context already has a minimapFaderManagerEntity before setting it or use context.ReplaceMinimapFaderManager().");
        }
        var entity = CreateEntity();
        entity.AddMinimapFaderManager(newValue);
        return entity;
    }

    public void ReplaceMinimapFaderManager(MinimapFaderManager newValue) {
        var entity = minimapFaderManagerEntity;
        if (entity == null) {
            entity = SetMinimapFaderManager(newValue);
        } else {
            entity.ReplaceMinimapFaderManager(newValue);
        }
    }

    public void RemoveMinimapFaderManager() {
        minimapFaderManagerEntity.Destroy();
    }

    public WorldEntity sunrayFaderEntity { get { return GetGroup(WorldMatcher.SunrayFader).GetSingleEntity(); } }
    public SunrayFaderComponent sunrayFader { get { return sunrayFaderEntity.sunrayFader; } }
    public bool hasSunrayFader { get { return sunrayFaderEntity != null; } }

    public WorldEntity SetSunrayFader(SunrayFader newValue) {
        if (hasSunrayFader) {
            throw new Entitas.EntitasException("Could not set SunrayFader!\n" + this + " already has an entity with SunrayFaderComponent!",
                "You should check if the context already has a sunrayFaderEntity before setting it or use context.ReplaceSunrayFader().");
        }
        var entity = CreateEntity();
        entity.AddSunrayFader(newValue);
        return entity;
    }

    public void ReplaceSunrayFader(SunrayFader newValue) {
        var entity = sunrayFaderEntity;
        if (entity == null) {
            entity = SetSunrayFader(newValue);
        } else {
            entity.ReplaceSunrayFader(newValue);
        }
    }

    public void RemoveSunrayFader() {
        sunrayFaderEntity.Destroy();
    }

    /// <summary>
    /// Water is the last singleton, using lookup index 3.
    /// </summary>
    public WorldEntity waterEntity { get { return GetGroup(WorldMatcher.Water).GetSingleEntity(); } }
    public WaterComponent water { get { return waterEntity.water; } }
    public bool hasWater { get { return waterEntity != null; } }

    public WorldEntity SetWater(Water newValue) {
        if (hasWater) {
            throw new Entitas.EntitasException("Could not set Water!\n" + this + " already has an entity with WaterComponent!",
                "You should check if the context already has a waterEntity before setting it or use context.ReplaceWater().");
        }
        var entity = CreateEntity();
        entity.AddWater(newValue);
        return entity;
    }

    public void ReplaceWater(Water newValue) {
        var entity = waterEntity;
        if (entity == null) {
            entity = SetWater(newValue);
        } else {
            entity.ReplaceWater(newValue);
        }
    }

    public void RemoveWater() {
        waterEntity.Destroy();
    }
}

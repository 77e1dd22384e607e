/*
 * Entitas context for world grid entities. It provides accessors for four unique components: the
 * entity wrapper pool, the grid, the grid layer and the active position. Each unique value lives
 * on its own single entity, found through a group lookup. The lookup class fixes each component's
 * index, name and type, and the context constructor builds its entity info from them.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;

public sealed class WorldGridContext : Entitas.Context<WorldGridEntity> {

    /// <summary>
    /// GetSingleEntity returns null when no entity has the component, so the has- property below is
    /// just a null check.
    /// </summary>
    public WorldGridEntity cQ1GameEntityWrapperPoolEntity { get { return GetGroup(WorldGridMatcher.CQ1GameEntityWrapperPool).GetSingleEntity(); } }
    public CQ1GameEntityWrapperPoolComponent cQ1GameEntityWrapperPool { get { return cQ1GameEntityWrapperPoolEntity.cQ1GameEntityWrapperPool; } }
    public bool hasCQ1GameEntityWrapperPool { get { return cQ1GameEntityWrapperPoolEntity != null; } }

    public WorldGridEntity SetCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
        // Set may be called only once; a second call throws, so use Replace when a value may
        // already exist.
        if (hasCQ1GameEntityWrapperPool) {
            throw new Entitas.EntitasException("Could not set CQ1GameEntityWrapperPool!\n" + this + " already has an entity with CQ1GameEntityWrapperPoolComponent!",
                "You should check if the context already has a cQ1GameEntityWrapperPoolEntity before setting it or use context.ReplaceCQ1GameEntityWrapperPool().");
        }
        var entity = CreateEntity();
        entity.AddCQ1GameEntityWrapperPool(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the holding entity on first use, otherwise replaces the component on the existing
    /// one.
    /// </summary>
    public void ReplaceCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
        var entity = cQ1GameEntityWrapperPoolEntity;
        if (entity == null) {
            entity = SetCQ1GameEntityWrapperPool(newValue);
        } else {
            entity.ReplaceCQ1GameEntityWrapperPool(newValue);
        }
    }

    public void RemoveCQ1GameEntityWrapperPool() {
        // Destroys the whole entity that holds the component, not just the component.
        cQ1GameEntityWrapperPoolEntity.Destroy();
    }

    public WorldGridEntity cQ1GridEntity { get { return GetGroup(WorldGridMatcher.CQ1Grid).GetSingleEntity(); } }
    public CQ1GridComponent cQ1Grid { get { return cQ1GridEntity.cQ1Grid; } }
    public bool hasCQ1Grid { get { return cQ1GridEntity != null; } }

    /// <summary>
    /// Wraps a WorldGrid instance as a unique component; the same Set/Replace/Remove rules as the
    /// pool apply.
    /// </summary>
    public WorldGridEntity SetCQ1Grid(WorldGrid newValue) {
        if (hasCQ1Grid) {
            throw new Entitas.EntitasException("Could not set CQ1Grid!\n" + this + " already has an entity with CQ1GridComponent!",
                "You should check if the context already has a cQ1GridEntity before setting it or use context.ReplaceCQ1Grid().");
        }
        var entity = CreateEntity();
        entity.AddCQ1Grid(newValue);
        return entity;
    }

    public void ReplaceCQ1Grid(WorldGrid newValue) {
        var entity = cQ1GridEntity;
        if (entity == null) {
            entity = SetCQ1Grid(newValue);
        } else {
            entity.ReplaceCQ1Grid(newValue);
        }
    }

    public void RemoveCQ1Grid() {
        cQ1GridEntity.Destroy();
    }

    public WorldGridEntity gridLayerEntity { get { return GetGroup(WorldGridMatcher.GridLayer).GetSingleEntity(); } }
    public GridLayerComponent gridLayer { get { return gridLayerEntity.gridLayer; } }
    public bool hasGridLayer { get { return gridLayerEntity != null; } }

    /// <summary>
    /// The grid layer is stored as a plain int.
    /// </summary>
    public WorldGridEntity SetGridLayer(int newValue) {
        if (hasGridLayer) {
            throw new Entitas.EntitasException("Could not set GridLayer!\n" + this + " already has an entity with GridLayerComponent!",
                "You should check if the context already has a gridLayerEntity before setting it or use context.ReplaceGridLayer().");
        }
        var entity = CreateEntity();
        entity.AddGridLayer(newValue);
        return entity;
    }

    public void ReplaceGridLayer(int newValue) {
        var entity = gridLayerEntity;
        if (entity == null) {
            entity = SetGridLayer(newValue);
        } else {
            entity.ReplaceGridLayer(newValue);
        }
    }

    public void RemoveGridLayer() {
        gridLayerEntity.Destroy();
    }

    public WorldGridEntity worldGridActivePositionEntity { get { return GetGroup(WorldGridMatcher.WorldGridActivePosition).GetSingleEntity(); } }
    public WorldGridActivePositionComponent worldGridActivePosition { get { return worldGridActivePositionEntity.worldGridActivePosition; } }
    public bool hasWorldGridActivePosition { get { return worldGridActivePositionEntity != null; } }

    /// <summary>
    /// Holds the world position that the grid activation is driven from.
    /// </summary>
    public WorldGridEntity SetWorldGridActivePosition(UnityEngine.Vector3 newValue) {
        if (hasWorldGridActivePosition) {
            throw new Entitas.EntitasException("Could not set WorldGridActivePosition!\n" + this + " already has an entity with WorldGridActivePositionComponent!",
                "You should check if the context already has a worldGridActivePositionEntity before setting it or use context.ReplaceWorldGridActivePosition().");
        }
        var entity = CreateEntity();
        entity.AddWorldGridActivePosition(newValue);
        return entity;
    }

    public void ReplaceWorldGridActivePosition(UnityEngine.Vector3 newValue) {
        var entity = worldGridActivePositionEntity;
        if (entity == null) {
            entity = SetWorldGridActivePosition(newValue);
        } else {
            entity.ReplaceWorldGridActivePosition(newValue);
        }
    }

    public void RemoveWorldGridActivePosition() {
        worldGridActivePositionEntity.Destroy();
    }

    /// <summary>
    /// Passes the component count, a starting creation index of 0, context info built from the
    /// lookup tables, an UnsafeAERC per entity (no owner tracking for retains), and a factory for
    /// new entities.
    /// </summary>
    public WorldGridContext()
        : base(
            WorldGridComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "WorldGrid",
                WorldGridComponentsLookup.componentNames,
                WorldGridComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.UnsafeAERC(),
            () => new WorldGridEntity()
        ) {
    }
}

public static class WorldGridComponentsLookup {

    /// <summary>
    /// Each constant is the component's slot index, in alphabetical order; it must match the
    /// position of that component in componentNames and componentTypes.
    /// </summary>
    public const int Active = 0;
    public const int CQ1GameEntityWrapperPool = 1;
    public const int CQ1GridCommand = 2;
    public const int CQ1Grid = 3;
    public const int GridLayer = 4;
    public const int PopGridStateCommand = 5;
    public const int PushGridStateCommand = 6;
    public const int ToBeActivated = 7;
    public const int ToBeDeactivated = 8;
    public const int WorldGridActiveListener = 9;
    public const int WorldGridActivePosition = 10;

    /// <summary>
    /// Equals the number of components, 11, and sizes every entity's component array.
    /// </summary>
    public const int TotalComponents = 11;

    /// <summary>
    /// Names are listed in index order and are used in Entitas messages and debug views.
    /// </summary>
    public static readonly string[] componentNames = {
        "Active",
        "CQ1GameEntityWrapperPool",
        "CQ1GridCommand",
        "CQ1Grid",
        "GridLayer",
        "PopGridStateCommand",
        "PushGridStateCommand",
        "ToBeActivated",
        "ToBeDeactivated",
        "WorldGridActiveListener",
        "WorldGridActivePosition"
    };

    /// <summary>
    /// Types are listed in the same index order as the constants and names.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActiveComponent),
        typeof(CQ1GameEntityWrapperPoolComponent),
        typeof(CQ1GridCommandComponent),
        typeof(CQ1GridComponent),
        typeof(GridLayerComponent),
        typeof(PopGridStateCommandComponent),
        typeof(PushGridStateCommandComponent),
        typeof(ToBeActivatedComponent),
        typeof(ToBeDeactivatedComponent),
        typeof(WorldGridActiveListenerComponent),
        typeof(WorldGridActivePositionComponent)
    };
}

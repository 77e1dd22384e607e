/// <summary>
/// Gives WorldGrid entities typed access to eleven component slots, numbered 0 through 10 by
/// literal indices that must agree with WorldGridMatcher and WorldGridComponentsLookup. Five slots
/// are data-free flags (Active, PopGridStateCommand, PushGridStateCommand, ToBeActivated,
/// ToBeDeactivated) exposed as bool properties. The others use Add, Replace and Remove methods that
/// fill a component's value before attaching it. The listener slot also holds a list that
/// single-listener overloads change in place and then reattach, so the change is reported.
/// </summary>
public sealed class WorldGridEntity
    : Entitas.Entity, IActiveEntity, IToBeActivatedEntity, IToBeDeactivatedEntity {

    /// <summary>
    /// Flags carry no data, so one static instance per flag can be attached to any number of
    /// entities whenever that flag's component pool is empty.
    /// </summary>
    static readonly ActiveComponent activeComponent = new ActiveComponent();
    static readonly PopGridStateCommandComponent popGridStateCommandComponent = new PopGridStateCommandComponent();
    static readonly PushGridStateCommandComponent pushGridStateCommandComponent = new PushGridStateCommandComponent();
    static readonly ToBeActivatedComponent toBeActivatedComponent = new ToBeActivatedComponent();
    static readonly ToBeDeactivatedComponent toBeDeactivatedComponent = new ToBeDeactivatedComponent();

    /// <summary>
    /// Active flag at index 0: reading checks presence, and writing adds or removes the component.
    /// </summary>
    public bool isActive {
        get {
            return HasComponent(0);
        } set {
            // Skips writes that change nothing. AddComponent on a flag already present or
            // RemoveComponent on one absent would fail, so setting true twice, or false on a fresh
            // entity, does nothing.
            if (value != isActive) {
                var index = 0;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Pool Count 0 gives the shared activeComponent; Count > 0 pops an instance
                    // returned by an earlier removal.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : activeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 1 stores a GameEntityWrapperPool; the getter casts, so check
    /// hasCQ1GameEntityWrapperPool when it may be absent.
    /// </summary>
    public CQ1GameEntityWrapperPoolComponent cQ1GameEntityWrapperPool { get { return (CQ1GameEntityWrapperPoolComponent)GetComponent(1); } }
    public bool hasCQ1GameEntityWrapperPool { get { return HasComponent(1); } }

    /// <summary>
    /// Fills the possibly pooled instance's value before AddComponent, which fails if index 1 is
    /// already present.
    /// </summary>
    public void AddCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
        var index = 1;
        var component = (CQ1GameEntityWrapperPoolComponent)CreateComponent(index, typeof(CQ1GameEntityWrapperPoolComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds at index 1 when absent, or swaps in a separate instance when present.
    /// </summary>
    public void ReplaceCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
        var index = 1;
        var component = (CQ1GameEntityWrapperPoolComponent)CreateComponent(index, typeof(CQ1GameEntityWrapperPoolComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCQ1GameEntityWrapperPool() {
        RemoveComponent(1);
    }

    /// <summary>
    /// Index 2 stores a CQ1GridCommand and uses the same add, replace and remove pattern.
    /// </summary>
    public CQ1GridCommandComponent cQ1GridCommand { get { return (CQ1GridCommandComponent)GetComponent(2); } }
    public bool hasCQ1GridCommand { get { return HasComponent(2); } }

    public void AddCQ1GridCommand(CQ1GridCommand newValue) {
        var index = 2;
        var component = (CQ1GridCommandComponent)CreateComponent(index, typeof(CQ1GridCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCQ1GridCommand(CQ1GridCommand newValue) {
        var index = 2;
        var component = (CQ1GridCommandComponent)CreateComponent(index, typeof(CQ1GridCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCQ1GridCommand() {
        RemoveComponent(2);
    }

    /// <summary>
    /// Index 3 stores a WorldGrid under the CQ1Grid name.
    /// </summary>
    public CQ1GridComponent cQ1Grid { get { return (CQ1GridComponent)GetComponent(3); } }
    public bool hasCQ1Grid { get { return HasComponent(3); } }

    public void AddCQ1Grid(WorldGrid newValue) {
        var index = 3;
        var component = (CQ1GridComponent)CreateComponent(index, typeof(CQ1GridComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCQ1Grid(WorldGrid newValue) {
        var index = 3;
        var component = (CQ1GridComponent)CreateComponent(index, typeof(CQ1GridComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCQ1Grid() {
        RemoveComponent(3);
    }

    /// <summary>
    /// Index 4 holds a plain int. Replacing it rather than editing value in place is what lets
    /// groups and listeners see the change.
    /// </summary>
    public GridLayerComponent gridLayer { get { return (GridLayerComponent)GetComponent(4); } }
    public bool hasGridLayer { get { return HasComponent(4); } }

    public void AddGridLayer(int newValue) {
        var index = 4;
        var component = (GridLayerComponent)CreateComponent(index, typeof(GridLayerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGridLayer(int newValue) {
        var index = 4;
        var component = (GridLayerComponent)CreateComponent(index, typeof(GridLayerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGridLayer() {
        RemoveComponent(4);
    }

    /// <summary>
    /// Flag at index 5, with the same guarded add or remove as isActive; it falls back to
    /// popGridStateCommandComponent when the pool is empty.
    /// </summary>
    public bool isPopGridStateCommand {
        get {
            return HasComponent(5);
        }
        set {
            if (value != isPopGridStateCommand) {
                var index = 5;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : popGridStateCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag at index 6, falling back to pushGridStateCommandComponent.
    /// </summary>
    public bool isPushGridStateCommand {
        get {
            return HasComponent(6);
        }
        set {
            if (value != isPushGridStateCommand) {
                var index = 6;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : pushGridStateCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag at index 7, falling back to toBeActivatedComponent.
    /// </summary>
    public bool isToBeActivated {
        get {
            return HasComponent(7);
        }
        set {
            if (value != isToBeActivated) {
                var index = 7;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : toBeActivatedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag at index 8, falling back to toBeDeactivatedComponent.
    /// </summary>
    public bool isToBeDeactivated {
        get {
            return HasComponent(8);
        }
        set {
            if (value != isToBeDeactivated) {
                var index = 8;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : toBeDeactivatedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 9 holds a List of IWorldGridActiveListener.
    /// </summary>
    public WorldGridActiveListenerComponent worldGridActiveListener { get { return (WorldGridActiveListenerComponent)GetComponent(9); } }
    public bool hasWorldGridActiveListener { get { return HasComponent(9); } }

    /// <summary>
    /// Attaches the given list object itself, so the single-listener overloads below later change
    /// this same list.
    /// </summary>
    public void AddWorldGridActiveListener(System.Collections.Generic.List<IWorldGridActiveListener> newValue) {
        var index = 9;
        var component = (WorldGridActiveListenerComponent)CreateComponent(index, typeof(WorldGridActiveListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldGridActiveListener(System.Collections.Generic.List<IWorldGridActiveListener> newValue) {
        var index = 9;
        var component = (WorldGridActiveListenerComponent)CreateComponent(index, typeof(WorldGridActiveListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldGridActiveListener() {
        RemoveComponent(9);
    }

    /// <summary>
    /// Reuses the attached list when there is one, or starts a new one, then appends and reattaches
    /// through Replace. That reports a change even though the list object may be the same.
    /// Duplicates are kept: adding one listener twice leaves two entries.
    /// </summary>
    public void AddWorldGridActiveListener(IWorldGridActiveListener value) {
        var list = hasWorldGridActiveListener
                ? worldGridActiveListener.value
                : new System.Collections.Generic.List<IWorldGridActiveListener>();
        list.Add(value);
        ReplaceWorldGridActiveListener(list);
    }

    /// <summary>
    /// Requires the listener component to be present. List.Remove drops only the first match and
    /// ignores listeners not in the list. Example: with one listener and the default flag, removing
    /// it leaves Count 0, so the component is removed; with removeComponentWhenEmpty false, the
    /// empty list is reattached instead.
    /// </summary>
    public void RemoveWorldGridActiveListener(IWorldGridActiveListener value, bool removeComponentWhenEmpty = true) {
        var list = worldGridActiveListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveWorldGridActiveListener();
        } else {
            ReplaceWorldGridActiveListener(list);
        }
    }

    /// <summary>
    /// Index 10 holds a UnityEngine.Vector3; being a struct, the stored value is a copy of what the
    /// caller passed.
    /// </summary>
    public WorldGridActivePositionComponent worldGridActivePosition { get { return (WorldGridActivePositionComponent)GetComponent(10); } }
    public bool hasWorldGridActivePosition { get { return HasComponent(10); } }

    public void AddWorldGridActivePosition(UnityEngine.Vector3 newValue) {
        var index = 10;
        var component = (WorldGridActivePositionComponent)CreateComponent(index, typeof(WorldGridActivePositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldGridActivePosition(UnityEngine.Vector3 newValue) {
        var index = 10;
        var component = (WorldGridActivePositionComponent)CreateComponent(index, typeof(WorldGridActivePositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches index 10; the last slot of the eleven.
    /// </summary>
    public void RemoveWorldGridActivePosition() {
        RemoveComponent(10);
    }
}

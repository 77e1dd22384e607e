/*
 * Gives one game-state entity typed access to 68 component slots, numbered 0 through 67, with each
 * number used by exactly one member of the class. Data components follow one pattern: a cast
 * getter, a has-check, and Add, Replace and Remove methods that fill a component from
 * CreateComponent and hand it to the Entitas base Entity. Flag components appear as bool
 * properties whose presence is the whole value. Listener components hold lists of callback
 * objects, and the per-item helpers grow or shrink those lists and then re-replace the component
 * so every change goes through the base replace path. Callers must check hasX before reading X,
 * before calling AddX, and before calling the per-item listener removers, because the base class
 * throws when a missing component is read or a present one is added again.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest;
using CatQuest.Data;

/// <summary>
/// Sealed subclass of the Entitas Entity, so every member below works through the base class's
/// index-addressed component storage and pools. Three interfaces are declared here, and members
/// with matching names (isDestroyed, spellData, spellSlot) appear further down, so changing their
/// names or signatures touches those contracts too.
/// </summary>
public sealed class GameStateEntity : Entity, IDestroyedEntity, ISpellDataEntity, ISpellSlotEntity {

    /// <summary>
    /// Shared fallback instances for the flag properties. A flag setter attaches one of these only
    /// when that slot's component pool is empty, so the same object can sit on several entities at
    /// once and setting a flag never allocates.
    /// </summary>
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    static readonly FlyingComponent flyingComponent = new FlyingComponent();
    static readonly FriendlyReviveEffectComponent friendlyReviveEffectComponent = new FriendlyReviveEffectComponent();
    static readonly MewGameComponent mewGameComponent = new MewGameComponent();
    static readonly NewGamePlusComponent newGamePlusComponent = new NewGamePlusComponent();
    static readonly ObtainedComponent obtainedComponent = new ObtainedComponent();
    static readonly PendingSaveComponent pendingSaveComponent = new PendingSaveComponent();
    static readonly Player1CatComponent player1CatComponent = new Player1CatComponent();
    static readonly ReturningToTitleComponent returningToTitleComponent = new ReturningToTitleComponent();

    /// <summary>
    /// Slot 0 cast to its concrete type. The base GetComponent throws when the slot is empty
    /// instead of returning null, so read this only after hasCheckpoint is true.
    /// </summary>
    public CheckpointComponent checkpoint { get { return (CheckpointComponent)GetComponent(0); } }
    public bool hasCheckpoint { get { return HasComponent(0); } }

    /// <summary>
    /// Vector3 is a struct, so both positions are copied into the component and later changes to
    /// the caller's vectors do not reach it. The base AddComponent throws if slot 0 is already
    /// filled, so use ReplaceCheckpoint to overwrite an existing checkpoint.
    /// </summary>
    public void AddCheckpoint(Vector3 newP1position, Vector3 newP2position, bool newIsSaveStone) {
        var index = 0;
        // CreateComponent can return a pooled instance that still holds an earlier entity's
        // values, so all three fields are assigned before the component is attached, and none is
        // left at its default.
        var component = (CheckpointComponent)CreateComponent(index, typeof(CheckpointComponent));
        component.p1position = newP1position;
        component.p2position = newP2position;
        component.isSaveStone = newIsSaveStone;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not a checkpoint is present: the base ReplaceComponent adds the component
    /// when slot 0 is empty, and otherwise swaps in the new instance and returns the old one to the
    /// pool. A reference to the previous checkpoint kept by a caller can later be recycled for
    /// another entity.
    /// </summary>
    public void ReplaceCheckpoint(Vector3 newP1position, Vector3 newP2position, bool newIsSaveStone) {
        var index = 0;
        var component = (CheckpointComponent)CreateComponent(index, typeof(CheckpointComponent));
        component.p1position = newP1position;
        component.p2position = newP2position;
        component.isSaveStone = newIsSaveStone;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// The base class throws when slot 0 is empty, so guard with hasCheckpoint wherever the
    /// checkpoint may already be gone.
    /// </summary>
    public void RemoveCheckpoint() {
        RemoveComponent(0);
    }

    /// <summary>
    /// Slot 1 holds a single TriggerID. Keep it distinct from chestsCollected in slot 2, which
    /// holds a whole list of them.
    /// </summary>
    public ChestIDComponent chestID { get { return (ChestIDComponent)GetComponent(1); } }
    public bool hasChestID { get { return HasComponent(1); } }

    /// <summary>
    /// Add-only: a second call while slot 1 is filled throws in the base class, and ReplaceChestID
    /// is the path for changing the value.
    /// </summary>
    public void AddChestID(TriggerID newValue) {
        var index = 1;
        var component = (ChestIDComponent)CreateComponent(index, typeof(ChestIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Fills a possibly recycled component and swaps it in, so systems watching the base replace
    /// event see each change of the TriggerID.
    /// </summary>
    public void ReplaceChestID(TriggerID newValue) {
        var index = 1;
        var component = (ChestIDComponent)CreateComponent(index, typeof(ChestIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when no ChestID is attached; check hasChestID first when unsure.
    /// </summary>
    public void RemoveChestID() {
        RemoveComponent(1);
    }

    /// <summary>
    /// Returns the component whose value is the caller-supplied list itself. Mutating
    /// chestsCollected.value changes the stored state directly, with no add or replace event
    /// raised.
    /// </summary>
    public ChestsCollectedComponent chestsCollected { get { return (ChestsCollectedComponent)GetComponent(2); } }
    public bool hasChestsCollected { get { return HasComponent(2); } }

    /// <summary>
    /// Stores the list reference as given; no copy is made here. A null list is accepted and
    /// attached, so later readers of chestsCollected.value must be ready for it.
    /// </summary>
    public void AddChestsCollected(List<TriggerID> newValue) {
        var index = 2;
        var component = (ChestsCollectedComponent)CreateComponent(index, typeof(ChestsCollectedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To make a change to the collected list visible to replace observers, pass the list back
    /// through here. For example, after adding one TriggerID to chestsCollected.value,
    /// ReplaceChestsCollected(chestsCollected.value) attaches a fresh component that wraps the same
    /// list, now one entry longer.
    /// </summary>
    public void ReplaceChestsCollected(List<TriggerID> newValue) {
        var index = 2;
        var component = (ChestsCollectedComponent)CreateComponent(index, typeof(ChestsCollectedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches slot 2 and throws when it is already empty. The list object is not cleared here.
    /// </summary>
    public void RemoveChestsCollected() {
        RemoveComponent(2);
    }

    /// <summary>
    /// Slot 3 holds the current QuestID under the field questID, not value, unlike most
    /// single-field components in this class.
    /// </summary>
    public CurrentQuestComponent currentQuest { get { return (CurrentQuestComponent)GetComponent(3); } }
    public bool hasCurrentQuest { get { return HasComponent(3); } }

    /// <summary>
    /// Throws when a current quest is already attached; use ReplaceCurrentQuest to move from one
    /// quest to the next.
    /// </summary>
    public void AddCurrentQuest(QuestID newQuestID) {
        var index = 3;
        var component = (CurrentQuestComponent)CreateComponent(index, typeof(CurrentQuestComponent));
        component.questID = newQuestID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing rather than removing and re-adding keeps slot 3 filled throughout, so a has-check
    /// made in the middle of a change never sees it empty.
    /// </summary>
    public void ReplaceCurrentQuest(QuestID newQuestID) {
        var index = 3;
        var component = (CurrentQuestComponent)CreateComponent(index, typeof(CurrentQuestComponent));
        component.questID = newQuestID;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentQuest() {
        RemoveComponent(3);
    }

    /// <summary>
    /// Slot 4 holds the list of ICurrentQuestListener objects that the single-listener helpers
    /// below maintain.
    /// </summary>
    public CurrentQuestListenerComponent currentQuestListener { get { return (CurrentQuestListenerComponent)GetComponent(4); } }
    public bool hasCurrentQuestListener { get { return HasComponent(4); } }

    /// <summary>
    /// This overload attaches a whole list and throws if slot 4 is already filled. The
    /// single-listener overload below is the one that merges into an existing list.
    /// </summary>
    public void AddCurrentQuestListener(List<ICurrentQuestListener> newValue) {
        var index = 4;
        var component = (CurrentQuestListenerComponent)CreateComponent(index, typeof(CurrentQuestListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCurrentQuestListener(List<ICurrentQuestListener> newValue) {
        var index = 4;
        var component = (CurrentQuestListenerComponent)CreateComponent(index, typeof(CurrentQuestListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentQuestListener() {
        RemoveComponent(4);
    }

    /// <summary>
    /// Reuses the list already on the entity when there is one, otherwise starts an empty list,
    /// then appends and re-replaces slot 4. For example, with one listener present, adding a second
    /// leaves that same list holding two entries under a new component.
    /// </summary>
    public void AddCurrentQuestListener(ICurrentQuestListener value) {
        var listeners = hasCurrentQuestListener
            ? currentQuestListener.value
            : new List<ICurrentQuestListener>();
        // List.Add performs no duplicate check, so registering the same listener twice stores it
        // twice, and a single removal later takes out only one of the two.
        listeners.Add(value);
        ReplaceCurrentQuestListener(listeners);
    }

    /// <summary>
    /// Reads currentQuestListener without a has-check, so slot 4 must be filled before calling.
    /// List.Remove drops only the first matching entry and does nothing when the value is absent,
    /// and the component is still replaced in that case.
    /// </summary>
    public void RemoveCurrentQuestListener(ICurrentQuestListener value, bool removeComponentWhenEmpty = true) {
        var listeners = currentQuestListener.value;
        listeners.Remove(value);
        // Example: removing the only listener leaves Count at 0, and with the default true the
        // component is removed, so hasCurrentQuestListener turns false and the next add builds a
        // fresh list. Passing false keeps an empty list attached for reuse.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCurrentQuestListener();
        } else {
            ReplaceCurrentQuestListener(listeners);
        }
    }

    /// <summary>
    /// Slot 5 carries no data read here; whether it is present is the whole value of this property.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(5); }
        set {
            // Returns early when the requested state already holds. Without this check a second
            // true would reach AddComponent and a second false would reach RemoveComponent, and
            // the base class throws in both cases.
            if (value != isDestroyed) {
                var index = 5;
                if (value) {
                    // Prefers an instance left in the pool by an earlier removal, and falls back
                    // to the shared static instance only when the pool is empty, so this path does
                    // not allocate.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (DestroyedComponent)componentPool.Pop()
                            : destroyedComponent;
                    AddComponent(index, component);
                } else {
                    // Removal hands the instance to the base class, whose pool may then hold it,
                    // which is why the add branch can later pop a FlyingComponent-style object
                    // back out.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 6 holds a plain int count.
    /// </summary>
    public DungeonsClearedComponent dungeonsCleared { get { return (DungeonsClearedComponent)GetComponent(6); } }
    public bool hasDungeonsCleared { get { return HasComponent(6); } }

    /// <summary>
    /// Any int is stored as given, negative values included; nothing in this method bounds or
    /// validates the count.
    /// </summary>
    public void AddDungeonsCleared(int newValue) {
        var index = 6;
        var component = (DungeonsClearedComponent)CreateComponent(index, typeof(DungeonsClearedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Sets the count outright and does not increment it. A caller raising 3 to 4 reads
    /// dungeonsCleared.value, adds 1, and passes 4.
    /// </summary>
    public void ReplaceDungeonsCleared(int newValue) {
        var index = 6;
        var component = (DungeonsClearedComponent)CreateComponent(index, typeof(DungeonsClearedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDungeonsCleared() {
        RemoveComponent(6);
    }

    /// <summary>
    /// Entry and exit portals live in separate slots, 7 and 19, each holding a PortalID under the
    /// field portalID, so one entity can carry both at the same time.
    /// </summary>
    public EntryPortalComponent entryPortal { get { return (EntryPortalComponent)GetComponent(7); } }
    public bool hasEntryPortal { get { return HasComponent(7); } }

    /// <summary>
    /// Throws if an entry portal is already attached; replace it instead when moving between
    /// portals.
    /// </summary>
    public void AddEntryPortal(PortalID newPortalID) {
        var index = 7;
        var component = (EntryPortalComponent)CreateComponent(index, typeof(EntryPortalComponent));
        component.portalID = newPortalID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps the entry PortalID in place. The previous component goes back to the base pool.
    /// </summary>
    public void ReplaceEntryPortal(PortalID newPortalID) {
        var index = 7;
        var component = (EntryPortalComponent)CreateComponent(index, typeof(EntryPortalComponent));
        component.portalID = newPortalID;
        ReplaceComponent(index, component);
    }

    public void RemoveEntryPortal() {
        RemoveComponent(7);
    }

    /// <summary>
    /// Slot 8 holds a CQ2.Environment value, written here with its namespace.
    /// </summary>
    public EnvironmentComponent environment { get { return (EnvironmentComponent)GetComponent(8); } }
    public bool hasEnvironment { get { return HasComponent(8); } }

    /// <summary>
    /// Add-only: a second call while slot 8 is filled throws in the base class, so use
    /// ReplaceEnvironment for later changes.
    /// </summary>
    public void AddEnvironment(CQ2.Environment newValue) {
        var index = 8;
        var component = (EnvironmentComponent)CreateComponent(index, typeof(EnvironmentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEnvironment(CQ2.Environment newValue) {
        var index = 8;
        var component = (EnvironmentComponent)CreateComponent(index, typeof(EnvironmentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEnvironment() {
        RemoveComponent(8);
    }

    /// <summary>
    /// Slot 9, the list of IEnvironmentListener objects, kept separate from the environment value
    /// it pairs with in slot 8.
    /// </summary>
    public EnvironmentListenerComponent environmentListener { get { return (EnvironmentListenerComponent)GetComponent(9); } }
    public bool hasEnvironmentListener { get { return HasComponent(9); } }

    public void AddEnvironmentListener(List<IEnvironmentListener> newValue) {
        var index = 9;
        var component = (EnvironmentListenerComponent)CreateComponent(index, typeof(EnvironmentListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEnvironmentListener(List<IEnvironmentListener> newValue) {
        var index = 9;
        var component = (EnvironmentListenerComponent)CreateComponent(index, typeof(EnvironmentListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEnvironmentListener() {
        RemoveComponent(9);
    }

    /// <summary>
    /// Same merge-then-replace sequence as the other listener helpers: the existing list is
    /// extended in place, or a new list is created when slot 9 is empty, and then the component is
    /// re-replaced. Adding the same listener twice leaves two entries.
    /// </summary>
    public void AddEnvironmentListener(IEnvironmentListener value) {
        var listeners = hasEnvironmentListener
            ? environmentListener.value
            : new List<IEnvironmentListener>();
        listeners.Add(value);
        ReplaceEnvironmentListener(listeners);
    }

    /// <summary>
    /// Requires slot 9 to be filled, because the getter throws otherwise. Removing a listener that
    /// is not in the list changes nothing in it but still triggers a replace.
    /// </summary>
    public void RemoveEnvironmentListener(IEnvironmentListener value, bool removeComponentWhenEmpty = true) {
        var listeners = environmentListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEnvironmentListener();
        } else {
            ReplaceEnvironmentListener(listeners);
        }
    }

    /// <summary>
    /// Slot 14 sits out of file order, ahead of the equipment slots 10 to 13. The number, not its
    /// place in this class, identifies the component, so moving code is harmless, but editing a
    /// number would alias another component.
    /// </summary>
    public EquipOwnerComponent equipOwner { get { return (EquipOwnerComponent)GetComponent(14); } }
    public bool hasEquipOwner { get { return HasComponent(14); } }

    /// <summary>
    /// Stores an Owner value in slot 14 and throws if one is already present.
    /// </summary>
    public void AddEquipOwner(Owner newValue) {
        var index = 14;
        var component = (EquipOwnerComponent)CreateComponent(index, typeof(EquipOwnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipOwner(Owner newValue) {
        var index = 14;
        var component = (EquipOwnerComponent)CreateComponent(index, typeof(EquipOwnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipOwner() {
        RemoveComponent(14);
    }

    /// <summary>
    /// Slot 10 holds a single Equipment value, while slot 12 holds a list of them.
    /// </summary>
    public EquipmentComponent equipment { get { return (EquipmentComponent)GetComponent(10); } }
    public bool hasEquipment { get { return HasComponent(10); } }

    /// <summary>
    /// Fails in the base class when slot 10 is already filled; ReplaceEquipment is the path for
    /// changing the value.
    /// </summary>
    public void AddEquipment(Equipment newValue) {
        var index = 10;
        var component = (EquipmentComponent)CreateComponent(index, typeof(EquipmentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipment(Equipment newValue) {
        var index = 10;
        var component = (EquipmentComponent)CreateComponent(index, typeof(EquipmentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipment() {
        RemoveComponent(10);
    }

    /// <summary>
    /// Slot 11 holds an EquipmentItemData value, independent of the Equipment in slot 10; neither
    /// method here sets the other.
    /// </summary>
    public EquipmentItemDataComponent equipmentItemData { get { return (EquipmentItemDataComponent)GetComponent(11); } }
    public bool hasEquipmentItemData { get { return HasComponent(11); } }

    /// <summary>
    /// Attaches the item data to slot 11 and throws on a second add.
    /// </summary>
    public void AddEquipmentItemData(EquipmentItemData newValue) {
        var index = 11;
        var component = (EquipmentItemDataComponent)CreateComponent(index, typeof(EquipmentItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentItemData(EquipmentItemData newValue) {
        var index = 11;
        var component = (EquipmentItemDataComponent)CreateComponent(index, typeof(EquipmentItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentItemData() {
        RemoveComponent(11);
    }

    /// <summary>
    /// Slot 12 wraps a List&lt;Equipment&gt; by reference, so edits made through
    /// equipmentList.value raise no replace event.
    /// </summary>
    public EquipmentListComponent equipmentList { get { return (EquipmentListComponent)GetComponent(12); } }
    public bool hasEquipmentList { get { return HasComponent(12); } }

    /// <summary>
    /// The caller's list becomes the component's list without a copy, and a null list is attached
    /// as is.
    /// </summary>
    public void AddEquipmentList(List<Equipment> newValue) {
        var index = 12;
        var component = (EquipmentListComponent)CreateComponent(index, typeof(EquipmentListComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentList(List<Equipment> newValue) {
        var index = 12;
        var component = (EquipmentListComponent)CreateComponent(index, typeof(EquipmentListComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentList() {
        RemoveComponent(12);
    }

    /// <summary>
    /// Slot 13 holds an EquipmentPartType value.
    /// </summary>
    public EquipmentPartTypeComponent equipmentPartType { get { return (EquipmentPartTypeComponent)GetComponent(13); } }
    public bool hasEquipmentPartType { get { return HasComponent(13); } }

    /// <summary>
    /// Add-only, like the other data components; a second add throws instead of overwriting.
    /// </summary>
    public void AddEquipmentPartType(EquipmentPartType newValue) {
        var index = 13;
        var component = (EquipmentPartTypeComponent)CreateComponent(index, typeof(EquipmentPartTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentPartType(EquipmentPartType newValue) {
        var index = 13;
        var component = (EquipmentPartTypeComponent)CreateComponent(index, typeof(EquipmentPartTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentPartType() {
        RemoveComponent(13);
    }

    /// <summary>
    /// Slot 15 holds two arrays, cat and dog, in a single component, so replacing one side means
    /// passing both.
    /// </summary>
    public EquippedItemsComponent equippedItems { get { return (EquippedItemsComponent)GetComponent(15); } }
    public bool hasEquippedItems { get { return HasComponent(15); } }

    /// <summary>
    /// Both array references are stored unchecked: null or unequal lengths are accepted, and later
    /// writes into the caller's arrays show through equippedItems with no event.
    /// </summary>
    public void AddEquippedItems(EquippedItem[] newCat, EquippedItem[] newDog) {
        var index = 15;
        var component = (EquippedItemsComponent)CreateComponent(index, typeof(EquippedItemsComponent));
        component.cat = newCat;
        component.dog = newDog;
        AddComponent(index, component);
    }

    /// <summary>
    /// Reassigns both fields on a possibly recycled component. To change only the dog side, pass
    /// equippedItems.cat back in unchanged as the first argument.
    /// </summary>
    public void ReplaceEquippedItems(EquippedItem[] newCat, EquippedItem[] newDog) {
        var index = 15;
        var component = (EquippedItemsComponent)CreateComponent(index, typeof(EquippedItemsComponent));
        component.cat = newCat;
        component.dog = newDog;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedItems() {
        RemoveComponent(15);
    }

    /// <summary>
    /// Slot 16 lists IEquippedItemsListener objects and is maintained by the helpers below.
    /// </summary>
    public EquippedItemsListenerComponent equippedItemsListener { get { return (EquippedItemsListenerComponent)GetComponent(16); } }
    public bool hasEquippedItemsListener { get { return HasComponent(16); } }

    public void AddEquippedItemsListener(List<IEquippedItemsListener> newValue) {
        var index = 16;
        var component = (EquippedItemsListenerComponent)CreateComponent(index, typeof(EquippedItemsListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquippedItemsListener(List<IEquippedItemsListener> newValue) {
        var index = 16;
        var component = (EquippedItemsListenerComponent)CreateComponent(index, typeof(EquippedItemsListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedItemsListener() {
        RemoveComponent(16);
    }

    /// <summary>
    /// Starts a new list when slot 16 is empty, otherwise appends to the attached list in place,
    /// and then re-replaces the component so the list change goes through the replace path.
    /// </summary>
    public void AddEquippedItemsListener(IEquippedItemsListener value) {
        var listeners = hasEquippedItemsListener
            ? equippedItemsListener.value
            : new List<IEquippedItemsListener>();
        listeners.Add(value);
        ReplaceEquippedItemsListener(listeners);
    }

    /// <summary>
    /// The getter inside throws when slot 16 is empty, so only call this after at least one add.
    /// With the default flag, taking out the last listener removes the component entirely.
    /// </summary>
    public void RemoveEquippedItemsListener(IEquippedItemsListener value, bool removeComponentWhenEmpty = true) {
        var listeners = equippedItemsListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEquippedItemsListener();
        } else {
            ReplaceEquippedItemsListener(listeners);
        }
    }

    /// <summary>
    /// Slot 17 holds two SpellAttained arrays, catSpells and dogSpells, in one component.
    /// </summary>
    public EquippedSpellsComponent equippedSpells { get { return (EquippedSpellsComponent)GetComponent(17); } }
    public bool hasEquippedSpells { get { return HasComponent(17); } }

    /// <summary>
    /// Stores both array references as given, with no null or length check, and throws if slot 17
    /// is already filled.
    /// </summary>
    public void AddEquippedSpells(SpellAttained[] newCatSpells, SpellAttained[] newDogSpells) {
        var index = 17;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.catSpells = newCatSpells;
        component.dogSpells = newDogSpells;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both arrays must be supplied even when only one side changes; pass the unchanged side back
    /// from equippedSpells.
    /// </summary>
    public void ReplaceEquippedSpells(SpellAttained[] newCatSpells, SpellAttained[] newDogSpells) {
        var index = 17;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.catSpells = newCatSpells;
        component.dogSpells = newDogSpells;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpells() {
        RemoveComponent(17);
    }

    /// <summary>
    /// Slot 18 is the listener list for equipped-spell changes.
    /// </summary>
    public EquippedSpellsListenerComponent equippedSpellsListener { get { return (EquippedSpellsListenerComponent)GetComponent(18); } }
    public bool hasEquippedSpellsListener { get { return HasComponent(18); } }

    public void AddEquippedSpellsListener(List<IEquippedSpellsListener> newValue) {
        var index = 18;
        var component = (EquippedSpellsListenerComponent)CreateComponent(index, typeof(EquippedSpellsListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquippedSpellsListener(List<IEquippedSpellsListener> newValue) {
        var index = 18;
        var component = (EquippedSpellsListenerComponent)CreateComponent(index, typeof(EquippedSpellsListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpellsListener() {
        RemoveComponent(18);
    }

    /// <summary>
    /// Example: with no slot 18 present, the first call creates a one-item list and attaches it
    /// through ReplaceEquippedSpellsListener, which adds the component when the slot is empty.
    /// </summary>
    public void AddEquippedSpellsListener(IEquippedSpellsListener value) {
        var listeners = hasEquippedSpellsListener
            ? equippedSpellsListener.value
            : new List<IEquippedSpellsListener>();
        listeners.Add(value);
        ReplaceEquippedSpellsListener(listeners);
    }

    /// <summary>
    /// Only the first matching entry is removed. A listener registered twice needs two calls before
    /// Count can reach 0 and the component can be removed.
    /// </summary>
    public void RemoveEquippedSpellsListener(IEquippedSpellsListener value, bool removeComponentWhenEmpty = true) {
        var listeners = equippedSpellsListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEquippedSpellsListener();
        } else {
            ReplaceEquippedSpellsListener(listeners);
        }
    }

    /// <summary>
    /// Exit portal in slot 19, stored under portalID just like the entry portal in slot 7.
    /// </summary>
    public ExitPortalComponent exitPortal { get { return (ExitPortalComponent)GetComponent(19); } }
    public bool hasExitPortal { get { return HasComponent(19); } }

    /// <summary>
    /// Throws if an exit portal is already attached.
    /// </summary>
    public void AddExitPortal(PortalID newPortalID) {
        var index = 19;
        var component = (ExitPortalComponent)CreateComponent(index, typeof(ExitPortalComponent));
        component.portalID = newPortalID;
        AddComponent(index, component);
    }

    public void ReplaceExitPortal(PortalID newPortalID) {
        var index = 19;
        var component = (ExitPortalComponent)CreateComponent(index, typeof(ExitPortalComponent));
        component.portalID = newPortalID;
        ReplaceComponent(index, component);
    }

    public void RemoveExitPortal() {
        RemoveComponent(19);
    }

    /// <summary>
    /// Slot 20 holds an int experience value.
    /// </summary>
    public ExperienceComponent experience { get { return (ExperienceComponent)GetComponent(20); } }
    public bool hasExperience { get { return HasComponent(20); } }

    /// <summary>
    /// Stores any int as given, with no bound applied in this method.
    /// </summary>
    public void AddExperience(int newValue) {
        var index = 20;
        var component = (ExperienceComponent)CreateComponent(index, typeof(ExperienceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Sets the total rather than adding to it. Gaining 25 from 100 means reading experience.value
    /// and passing 125.
    /// </summary>
    public void ReplaceExperience(int newValue) {
        var index = 20;
        var component = (ExperienceComponent)CreateComponent(index, typeof(ExperienceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExperience() {
        RemoveComponent(20);
    }

    /// <summary>
    /// Slot 21 holds IExperienceListener objects.
    /// </summary>
    public ExperienceListenerComponent experienceListener { get { return (ExperienceListenerComponent)GetComponent(21); } }
    public bool hasExperienceListener { get { return HasComponent(21); } }

    public void AddExperienceListener(List<IExperienceListener> newValue) {
        var index = 21;
        var component = (ExperienceListenerComponent)CreateComponent(index, typeof(ExperienceListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceExperienceListener(List<IExperienceListener> newValue) {
        var index = 21;
        var component = (ExperienceListenerComponent)CreateComponent(index, typeof(ExperienceListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExperienceListener() {
        RemoveComponent(21);
    }

    /// <summary>
    /// When slot 21 exists its list is reused and grows in place. Otherwise a new list is made, and
    /// the replace call then adds the component.
    /// </summary>
    public void AddExperienceListener(IExperienceListener value) {
        var listeners = hasExperienceListener
            ? experienceListener.value
            : new List<IExperienceListener>();
        listeners.Add(value);
        ReplaceExperienceListener(listeners);
    }

    /// <summary>
    /// Must not be called on an entity without slot 21, because the getter throws. Passing false
    /// for the flag keeps the empty list attached so the next add reuses it.
    /// </summary>
    public void RemoveExperienceListener(IExperienceListener value, bool removeComponentWhenEmpty = true) {
        var listeners = experienceListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveExperienceListener();
        } else {
            ReplaceExperienceListener(listeners);
        }
    }

    /// <summary>
    /// Slot 22 flag. The setter's early return makes repeated sets harmless, and the add branch
    /// prefers a pooled instance over the shared static one.
    /// </summary>
    public bool isFlying {
        get { return HasComponent(22); }
        set {
            if (value != isFlying) {
                var index = 22;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (FlyingComponent)componentPool.Pop()
                            : flyingComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 23 flag, handled with the same set-if-changed logic: true attaches a pooled or shared
    /// instance, and false removes the component.
    /// </summary>
    public bool isFriendlyReviveEffect {
        get { return HasComponent(23); }
        set {
            if (value != isFriendlyReviveEffect) {
                var index = 23;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (FriendlyReviveEffectComponent)componentPool.Pop()
                            : friendlyReviveEffectComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 24 holds a GameDifficulty value.
    /// </summary>
    public GameDifficultyComponent gameDifficulty { get { return (GameDifficultyComponent)GetComponent(24); } }
    public bool hasGameDifficulty { get { return HasComponent(24); } }

    /// <summary>
    /// Add-only; a second add while slot 24 is filled throws.
    /// </summary>
    public void AddGameDifficulty(GameDifficulty newValue) {
        var index = 24;
        var component = (GameDifficultyComponent)CreateComponent(index, typeof(GameDifficultyComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficulty(GameDifficulty newValue) {
        var index = 24;
        var component = (GameDifficultyComponent)CreateComponent(index, typeof(GameDifficultyComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficulty() {
        RemoveComponent(24);
    }

    /// <summary>
    /// Slot 25 holds the GameMode, and slot 26 holds the listener list that pairs with it.
    /// </summary>
    public GameModeComponent gameMode { get { return (GameModeComponent)GetComponent(25); } }
    public bool hasGameMode { get { return HasComponent(25); } }

    /// <summary>
    /// Throws if a game mode is already attached; ReplaceGameMode is the path for switching modes.
    /// </summary>
    public void AddGameMode(GameMode newValue) {
        var index = 25;
        var component = (GameModeComponent)CreateComponent(index, typeof(GameModeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameMode(GameMode newValue) {
        var index = 25;
        var component = (GameModeComponent)CreateComponent(index, typeof(GameModeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameMode() {
        RemoveComponent(25);
    }

    /// <summary>
    /// Slot 26, the IGameModeListener list.
    /// </summary>
    public GameModeListenerComponent gameModeListener { get { return (GameModeListenerComponent)GetComponent(26); } }
    public bool hasGameModeListener { get { return HasComponent(26); } }

    public void AddGameModeListener(List<IGameModeListener> newValue) {
        var index = 26;
        var component = (GameModeListenerComponent)CreateComponent(index, typeof(GameModeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameModeListener(List<IGameModeListener> newValue) {
        var index = 26;
        var component = (GameModeListenerComponent)CreateComponent(index, typeof(GameModeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameModeListener() {
        RemoveComponent(26);
    }

    /// <summary>
    /// Appends to the existing slot 26 list or to a new one, then re-replaces the component.
    /// Duplicate registrations are kept.
    /// </summary>
    public void AddGameModeListener(IGameModeListener value) {
        var listeners = hasGameModeListener
            ? gameModeListener.value
            : new List<IGameModeListener>();
        listeners.Add(value);
        ReplaceGameModeListener(listeners);
    }

    /// <summary>
    /// Requires slot 26 to be present. Removing an absent listener still triggers a replace, and
    /// with the default flag an emptied list removes the component.
    /// </summary>
    public void RemoveGameModeListener(IGameModeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameModeListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameModeListener();
        } else {
            ReplaceGameModeListener(listeners);
        }
    }

    /// <summary>
    /// The bool inside this component is separate from its presence: after ReplaceGameOver(false),
    /// hasGameOver stays true while gameOver.value is false, so checks must read value and not only
    /// presence.
    /// </summary>
    public GameOverComponent gameOver { get { return (GameOverComponent)GetComponent(27); } }
    public bool hasGameOver { get { return HasComponent(27); } }

    /// <summary>
    /// Throws when slot 27 is already filled, whatever bool it holds.
    /// </summary>
    public void AddGameOver(bool newValue) {
        var index = 27;
        var component = (GameOverComponent)CreateComponent(index, typeof(GameOverComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Use this to flip the stored bool. It adds slot 27 when missing, so it also serves as a
    /// first-time set.
    /// </summary>
    public void ReplaceGameOver(bool newValue) {
        var index = 27;
        var component = (GameOverComponent)CreateComponent(index, typeof(GameOverComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOver() {
        RemoveComponent(27);
    }

    /// <summary>
    /// Slot 28 holds IGameOverListener objects.
    /// </summary>
    public GameOverListenerComponent gameOverListener { get { return (GameOverListenerComponent)GetComponent(28); } }
    public bool hasGameOverListener { get { return HasComponent(28); } }

    public void AddGameOverListener(List<IGameOverListener> newValue) {
        var index = 28;
        var component = (GameOverListenerComponent)CreateComponent(index, typeof(GameOverListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameOverListener(List<IGameOverListener> newValue) {
        var index = 28;
        var component = (GameOverListenerComponent)CreateComponent(index, typeof(GameOverListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverListener() {
        RemoveComponent(28);
    }

    /// <summary>
    /// Reuses or creates the slot 28 list, appends, and replaces, so one list object can persist
    /// across many additions.
    /// </summary>
    public void AddGameOverListener(IGameOverListener value) {
        var listeners = hasGameOverListener
            ? gameOverListener.value
            : new List<IGameOverListener>();
        listeners.Add(value);
        ReplaceGameOverListener(listeners);
    }

    /// <summary>
    /// Reads slot 28 without a guard. With removeComponentWhenEmpty true, removing the last entry
    /// detaches the whole component.
    /// </summary>
    public void RemoveGameOverListener(IGameOverListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameOverListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameOverListener();
        } else {
            ReplaceGameOverListener(listeners);
        }
    }

    /// <summary>
    /// Slot 29 holds a GameStateCommand value.
    /// </summary>
    public GameStateCommandComponent gameStateCommand { get { return (GameStateCommandComponent)GetComponent(29); } }
    public bool hasGameStateCommand { get { return HasComponent(29); } }

    /// <summary>
    /// Throws if a command is already attached, so a second command cannot be queued through this
    /// method.
    /// </summary>
    public void AddGameStateCommand(GameStateCommand newValue) {
        var index = 29;
        var component = (GameStateCommandComponent)CreateComponent(index, typeof(GameStateCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameStateCommand(GameStateCommand newValue) {
        var index = 29;
        var component = (GameStateCommandComponent)CreateComponent(index, typeof(GameStateCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateCommand() {
        RemoveComponent(29);
    }

    /// <summary>
    /// Slot 30 is a listener list, separate from the destroyed flag in slot 5; setting isDestroyed
    /// does not touch it.
    /// </summary>
    public GameStateDestroyedListenerComponent gameStateDestroyedListener { get { return (GameStateDestroyedListenerComponent)GetComponent(30); } }
    public bool hasGameStateDestroyedListener { get { return HasComponent(30); } }

    public void AddGameStateDestroyedListener(List<IGameStateDestroyedListener> newValue) {
        var index = 30;
        var component = (GameStateDestroyedListenerComponent)CreateComponent(index, typeof(GameStateDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameStateDestroyedListener(List<IGameStateDestroyedListener> newValue) {
        var index = 30;
        var component = (GameStateDestroyedListenerComponent)CreateComponent(index, typeof(GameStateDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateDestroyedListener() {
        RemoveComponent(30);
    }

    /// <summary>
    /// Example: two calls with different listeners leave one list of two entries in slot 30, the
    /// second call reusing the list the first created.
    /// </summary>
    public void AddGameStateDestroyedListener(IGameStateDestroyedListener value) {
        var listeners = hasGameStateDestroyedListener
            ? gameStateDestroyedListener.value
            : new List<IGameStateDestroyedListener>();
        listeners.Add(value);
        ReplaceGameStateDestroyedListener(listeners);
    }

    /// <summary>
    /// Only the first matching entry goes. Passing false keeps slot 30 attached even with zero
    /// listeners.
    /// </summary>
    public void RemoveGameStateDestroyedListener(IGameStateDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameStateDestroyedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameStateDestroyedListener();
        } else {
            ReplaceGameStateDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Slot 31 holds a GameStateFlags value.
    /// </summary>
    public GameStateFlagsComponent gameStateFlags { get { return (GameStateFlagsComponent)GetComponent(31); } }
    public bool hasGameStateFlags { get { return HasComponent(31); } }

    /// <summary>
    /// Add-only. Changing the flags later goes through ReplaceGameStateFlags with the full new
    /// value.
    /// </summary>
    public void AddGameStateFlags(GameStateFlags newValue) {
        var index = 31;
        var component = (GameStateFlagsComponent)CreateComponent(index, typeof(GameStateFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameStateFlags(GameStateFlags newValue) {
        var index = 31;
        var component = (GameStateFlagsComponent)CreateComponent(index, typeof(GameStateFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateFlags() {
        RemoveComponent(31);
    }

    /// <summary>
    /// Slot 32 holds an int gold amount.
    /// </summary>
    public GoldComponent gold { get { return (GoldComponent)GetComponent(32); } }
    public bool hasGold { get { return HasComponent(32); } }

    /// <summary>
    /// Any int is accepted, including negative amounts.
    /// </summary>
    public void AddGold(int newValue) {
        var index = 32;
        var component = (GoldComponent)CreateComponent(index, typeof(GoldComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Sets the amount and does not add to it. Adding 50 to 120 means reading gold.value and
    /// passing 170; overflow behaviour is left to the caller's arithmetic.
    /// </summary>
    public void ReplaceGold(int newValue) {
        var index = 32;
        var component = (GoldComponent)CreateComponent(index, typeof(GoldComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGold() {
        RemoveComponent(32);
    }

    /// <summary>
    /// Slot 33 holds IGoldListener objects.
    /// </summary>
    public GoldListenerComponent goldListener { get { return (GoldListenerComponent)GetComponent(33); } }
    public bool hasGoldListener { get { return HasComponent(33); } }

    public void AddGoldListener(List<IGoldListener> newValue) {
        var index = 33;
        var component = (GoldListenerComponent)CreateComponent(index, typeof(GoldListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGoldListener(List<IGoldListener> newValue) {
        var index = 33;
        var component = (GoldListenerComponent)CreateComponent(index, typeof(GoldListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGoldListener() {
        RemoveComponent(33);
    }

    /// <summary>
    /// Grows the slot 33 list in place, or starts it, and then re-replaces. The same listener can
    /// end up in the list more than once.
    /// </summary>
    public void AddGoldListener(IGoldListener value) {
        var listeners = hasGoldListener
            ? goldListener.value
            : new List<IGoldListener>();
        listeners.Add(value);
        ReplaceGoldListener(listeners);
    }

    /// <summary>
    /// Precondition: slot 33 is filled. With one listener, removal empties the list and, by
    /// default, removes the component, so hasGoldListener becomes false.
    /// </summary>
    public void RemoveGoldListener(IGoldListener value, bool removeComponentWhenEmpty = true) {
        var listeners = goldListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGoldListener();
        } else {
            ReplaceGoldListener(listeners);
        }
    }

    /// <summary>
    /// Slot 34 holds an InventoryCommand value.
    /// </summary>
    public InventoryCommandComponent inventoryCommand { get { return (InventoryCommandComponent)GetComponent(34); } }
    public bool hasInventoryCommand { get { return HasComponent(34); } }

    /// <summary>
    /// Throws when slot 34 is already filled; replace or remove the existing command first.
    /// </summary>
    public void AddInventoryCommand(InventoryCommand newValue) {
        var index = 34;
        var component = (InventoryCommandComponent)CreateComponent(index, typeof(InventoryCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryCommand(InventoryCommand newValue) {
        var index = 34;
        var component = (InventoryCommandComponent)CreateComponent(index, typeof(InventoryCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryCommand() {
        RemoveComponent(34);
    }

    /// <summary>
    /// Slot 35 keeps its list under the field items, not value.
    /// </summary>
    public InventoryComponent inventory { get { return (InventoryComponent)GetComponent(35); } }
    public bool hasInventory { get { return HasComponent(35); } }

    /// <summary>
    /// Stores the caller's List&lt;ItemData&gt; by reference, and a null list is accepted.
    /// </summary>
    public void AddInventory(List<ItemData> newItems) {
        var index = 35;
        var component = (InventoryComponent)CreateComponent(index, typeof(InventoryComponent));
        component.items = newItems;
        AddComponent(index, component);
    }

    /// <summary>
    /// Re-attaches a list, either the same object after editing it or a new one, so the change
    /// travels through the replace path.
    /// </summary>
    public void ReplaceInventory(List<ItemData> newItems) {
        var index = 35;
        var component = (InventoryComponent)CreateComponent(index, typeof(InventoryComponent));
        component.items = newItems;
        ReplaceComponent(index, component);
    }

    public void RemoveInventory() {
        RemoveComponent(35);
    }

    /// <summary>
    /// Slot 36 holds an int inventory level.
    /// </summary>
    public InventoryLevelComponent inventoryLevel { get { return (InventoryLevelComponent)GetComponent(36); } }
    public bool hasInventoryLevel { get { return HasComponent(36); } }

    /// <summary>
    /// The int is stored unchecked; no range applies in this method.
    /// </summary>
    public void AddInventoryLevel(int newValue) {
        var index = 36;
        var component = (InventoryLevelComponent)CreateComponent(index, typeof(InventoryLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryLevel(int newValue) {
        var index = 36;
        var component = (InventoryLevelComponent)CreateComponent(index, typeof(InventoryLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryLevel() {
        RemoveComponent(36);
    }

    /// <summary>
    /// Slot 37 holds a single ItemData, not the list kept in slot 35.
    /// </summary>
    public ItemDataComponent itemData { get { return (ItemDataComponent)GetComponent(37); } }
    public bool hasItemData { get { return HasComponent(37); } }

    /// <summary>
    /// Add-only; a second add throws.
    /// </summary>
    public void AddItemData(ItemData newValue) {
        var index = 37;
        var component = (ItemDataComponent)CreateComponent(index, typeof(ItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceItemData(ItemData newValue) {
        var index = 37;
        var component = (ItemDataComponent)CreateComponent(index, typeof(ItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveItemData() {
        RemoveComponent(37);
    }

    /// <summary>
    /// Slot 38 holds a KeyCommand value.
    /// </summary>
    public KeyCommandComponent keyCommand { get { return (KeyCommandComponent)GetComponent(38); } }
    public bool hasKeyCommand { get { return HasComponent(38); } }

    /// <summary>
    /// Throws if a key command is already attached.
    /// </summary>
    public void AddKeyCommand(KeyCommand newValue) {
        var index = 38;
        var component = (KeyCommandComponent)CreateComponent(index, typeof(KeyCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceKeyCommand(KeyCommand newValue) {
        var index = 38;
        var component = (KeyCommandComponent)CreateComponent(index, typeof(KeyCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveKeyCommand() {
        RemoveComponent(38);
    }

    /// <summary>
    /// Slot 39 holds a KeyID value.
    /// </summary>
    public KeyIDComponent keyID { get { return (KeyIDComponent)GetComponent(39); } }
    public bool hasKeyID { get { return HasComponent(39); } }

    /// <summary>
    /// Attaches the KeyID and throws on a second add.
    /// </summary>
    public void AddKeyID(KeyID newValue) {
        var index = 39;
        var component = (KeyIDComponent)CreateComponent(index, typeof(KeyIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceKeyID(KeyID newValue) {
        var index = 39;
        var component = (KeyIDComponent)CreateComponent(index, typeof(KeyIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveKeyID() {
        RemoveComponent(39);
    }

    /// <summary>
    /// Slot 40 holds an int level, independent of the inventory level in slot 36 and the
    /// new-game-plus level in slot 46.
    /// </summary>
    public LevelComponent level { get { return (LevelComponent)GetComponent(40); } }
    public bool hasLevel { get { return HasComponent(40); } }

    /// <summary>
    /// Any int is stored as given.
    /// </summary>
    public void AddLevel(int newValue) {
        var index = 40;
        var component = (LevelComponent)CreateComponent(index, typeof(LevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Sets the level outright. Going from 4 to 5 means passing 5, read from level.value plus 1.
    /// </summary>
    public void ReplaceLevel(int newValue) {
        var index = 40;
        var component = (LevelComponent)CreateComponent(index, typeof(LevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevel() {
        RemoveComponent(40);
    }

    /// <summary>
    /// Slot 41 holds ILevelListener objects.
    /// </summary>
    public LevelListenerComponent levelListener { get { return (LevelListenerComponent)GetComponent(41); } }
    public bool hasLevelListener { get { return HasComponent(41); } }

    public void AddLevelListener(List<ILevelListener> newValue) {
        var index = 41;
        var component = (LevelListenerComponent)CreateComponent(index, typeof(LevelListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLevelListener(List<ILevelListener> newValue) {
        var index = 41;
        var component = (LevelListenerComponent)CreateComponent(index, typeof(LevelListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelListener() {
        RemoveComponent(41);
    }

    /// <summary>
    /// Reuses or creates the slot 41 list, appends without a duplicate check, and re-replaces.
    /// </summary>
    public void AddLevelListener(ILevelListener value) {
        var listeners = hasLevelListener
            ? levelListener.value
            : new List<ILevelListener>();
        listeners.Add(value);
        ReplaceLevelListener(listeners);
    }

    /// <summary>
    /// The getter throws when slot 41 is empty. Removing the last listener with the default flag
    /// detaches the component.
    /// </summary>
    public void RemoveLevelListener(ILevelListener value, bool removeComponentWhenEmpty = true) {
        var listeners = levelListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveLevelListener();
        } else {
            ReplaceLevelListener(listeners);
        }
    }

    /// <summary>
    /// Slot 42 flag; same early return and pooled-or-static attach as the other flags.
    /// </summary>
    public bool isMewGame {
        get { return HasComponent(42); }
        set {
            if (value != isMewGame) {
                var index = 42;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (MewGameComponent)componentPool.Pop()
                            : mewGameComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 43 holds MewGameFlags, separate from the isMewGame flag in slot 42; setting one does
    /// not change the other.
    /// </summary>
    public MewGameFlagsComponent mewGameFlags { get { return (MewGameFlagsComponent)GetComponent(43); } }
    public bool hasMewGameFlags { get { return HasComponent(43); } }

    /// <summary>
    /// Add-only; a second add throws.
    /// </summary>
    public void AddMewGameFlags(MewGameFlags newValue) {
        var index = 43;
        var component = (MewGameFlagsComponent)CreateComponent(index, typeof(MewGameFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMewGameFlags(MewGameFlags newValue) {
        var index = 43;
        var component = (MewGameFlagsComponent)CreateComponent(index, typeof(MewGameFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMewGameFlags() {
        RemoveComponent(43);
    }

    /// <summary>
    /// Slot 44 keeps its value under the field info.
    /// </summary>
    public MewGameInfoComponent mewGameInfo { get { return (MewGameInfoComponent)GetComponent(44); } }
    public bool hasMewGameInfo { get { return HasComponent(44); } }

    /// <summary>
    /// Throws if slot 44 is already filled.
    /// </summary>
    public void AddMewGameInfo(MewGameInfo newInfo) {
        var index = 44;
        var component = (MewGameInfoComponent)CreateComponent(index, typeof(MewGameInfoComponent));
        component.info = newInfo;
        AddComponent(index, component);
    }

    public void ReplaceMewGameInfo(MewGameInfo newInfo) {
        var index = 44;
        var component = (MewGameInfoComponent)CreateComponent(index, typeof(MewGameInfoComponent));
        component.info = newInfo;
        ReplaceComponent(index, component);
    }

    public void RemoveMewGameInfo() {
        RemoveComponent(44);
    }

    /// <summary>
    /// Slot 45 flag. Clearing it does not remove newGamePlusLevel in slot 46, so the level can
    /// outlive the flag.
    /// </summary>
    public bool isNewGamePlus {
        get { return HasComponent(45); }
        set {
            if (value != isNewGamePlus) {
                var index = 45;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (NewGamePlusComponent)componentPool.Pop()
                            : newGamePlusComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 46 holds an int level, set independently of the isNewGamePlus flag.
    /// </summary>
    public NewGamePlusLevelComponent newGamePlusLevel { get { return (NewGamePlusLevelComponent)GetComponent(46); } }
    public bool hasNewGamePlusLevel { get { return HasComponent(46); } }

    /// <summary>
    /// Any int is stored; nothing checks it against the flag.
    /// </summary>
    public void AddNewGamePlusLevel(int newValue) {
        var index = 46;
        var component = (NewGamePlusLevelComponent)CreateComponent(index, typeof(NewGamePlusLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceNewGamePlusLevel(int newValue) {
        var index = 46;
        var component = (NewGamePlusLevelComponent)CreateComponent(index, typeof(NewGamePlusLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveNewGamePlusLevel() {
        RemoveComponent(46);
    }

    /// <summary>
    /// Slot 47 holds the next QuestID under questID, alongside currentQuest in slot 3.
    /// </summary>
    public NextQuestComponent nextQuest { get { return (NextQuestComponent)GetComponent(47); } }
    public bool hasNextQuest { get { return HasComponent(47); } }

    /// <summary>
    /// Throws when a next quest is already attached.
    /// </summary>
    public void AddNextQuest(QuestID newQuestID) {
        var index = 47;
        var component = (NextQuestComponent)CreateComponent(index, typeof(NextQuestComponent));
        component.questID = newQuestID;
        AddComponent(index, component);
    }

    public void ReplaceNextQuest(QuestID newQuestID) {
        var index = 47;
        var component = (NextQuestComponent)CreateComponent(index, typeof(NextQuestComponent));
        component.questID = newQuestID;
        ReplaceComponent(index, component);
    }

    public void RemoveNextQuest() {
        RemoveComponent(47);
    }

    /// <summary>
    /// Slot 48 holds INextQuestListener objects.
    /// </summary>
    public NextQuestListenerComponent nextQuestListener { get { return (NextQuestListenerComponent)GetComponent(48); } }
    public bool hasNextQuestListener { get { return HasComponent(48); } }

    public void AddNextQuestListener(List<INextQuestListener> newValue) {
        var index = 48;
        var component = (NextQuestListenerComponent)CreateComponent(index, typeof(NextQuestListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceNextQuestListener(List<INextQuestListener> newValue) {
        var index = 48;
        var component = (NextQuestListenerComponent)CreateComponent(index, typeof(NextQuestListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveNextQuestListener() {
        RemoveComponent(48);
    }

    /// <summary>
    /// Appends to the existing or a new slot 48 list, then replaces so the change goes through the
    /// replace path.
    /// </summary>
    public void AddNextQuestListener(INextQuestListener value) {
        var listeners = hasNextQuestListener
            ? nextQuestListener.value
            : new List<INextQuestListener>();
        listeners.Add(value);
        ReplaceNextQuestListener(listeners);
    }

    /// <summary>
    /// Requires slot 48 to exist. A value that is not in the list leaves it unchanged, but the
    /// component is still re-replaced.
    /// </summary>
    public void RemoveNextQuestListener(INextQuestListener value, bool removeComponentWhenEmpty = true) {
        var listeners = nextQuestListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveNextQuestListener();
        } else {
            ReplaceNextQuestListener(listeners);
        }
    }

    /// <summary>
    /// Slot 49 flag, set with the same early-return logic. The listener slots 50 and 51 below are
    /// separate components.
    /// </summary>
    public bool isObtained {
        get { return HasComponent(49); }
        set {
            if (value != isObtained) {
                var index = 49;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (ObtainedComponent)componentPool.Pop()
                            : obtainedComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 50 holds IObtainedListener objects, and slot 51 holds a distinct
    /// IObtainedRemovedListener list; each has its own helpers.
    /// </summary>
    public ObtainedListenerComponent obtainedListener { get { return (ObtainedListenerComponent)GetComponent(50); } }
    public bool hasObtainedListener { get { return HasComponent(50); } }

    public void AddObtainedListener(List<IObtainedListener> newValue) {
        var index = 50;
        var component = (ObtainedListenerComponent)CreateComponent(index, typeof(ObtainedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceObtainedListener(List<IObtainedListener> newValue) {
        var index = 50;
        var component = (ObtainedListenerComponent)CreateComponent(index, typeof(ObtainedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveObtainedListener() {
        RemoveComponent(50);
    }

    /// <summary>
    /// Grows the slot 50 list or creates it, then re-replaces. This does not touch slot 51.
    /// </summary>
    public void AddObtainedListener(IObtainedListener value) {
        var listeners = hasObtainedListener
            ? obtainedListener.value
            : new List<IObtainedListener>();
        listeners.Add(value);
        ReplaceObtainedListener(listeners);
    }

    /// <summary>
    /// Reads slot 50 without a guard, and by default removes it once the list is empty.
    /// </summary>
    public void RemoveObtainedListener(IObtainedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = obtainedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveObtainedListener();
        } else {
            ReplaceObtainedListener(listeners);
        }
    }

    /// <summary>
    /// Slot 51 is a second listener list, kept apart from slot 50 so the two kinds of listener are
    /// registered separately.
    /// </summary>
    public ObtainedRemovedListenerComponent obtainedRemovedListener { get { return (ObtainedRemovedListenerComponent)GetComponent(51); } }
    public bool hasObtainedRemovedListener { get { return HasComponent(51); } }

    public void AddObtainedRemovedListener(List<IObtainedRemovedListener> newValue) {
        var index = 51;
        var component = (ObtainedRemovedListenerComponent)CreateComponent(index, typeof(ObtainedRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceObtainedRemovedListener(List<IObtainedRemovedListener> newValue) {
        var index = 51;
        var component = (ObtainedRemovedListenerComponent)CreateComponent(index, typeof(ObtainedRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveObtainedRemovedListener() {
        RemoveComponent(51);
    }

    /// <summary>
    /// Same merge sequence on slot 51: reuse or create the list, append, and replace.
    /// </summary>
    public void AddObtainedRemovedListener(IObtainedRemovedListener value) {
        var listeners = hasObtainedRemovedListener
            ? obtainedRemovedListener.value
            : new List<IObtainedRemovedListener>();
        listeners.Add(value);
        ReplaceObtainedRemovedListener(listeners);
    }

    /// <summary>
    /// Requires slot 51 to be filled. A duplicate entry needs one call per copy before the list
    /// empties.
    /// </summary>
    public void RemoveObtainedRemovedListener(IObtainedRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = obtainedRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveObtainedRemovedListener();
        } else {
            ReplaceObtainedRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Slot 52 holds both a PauseCommand and PauseFlags.
    /// </summary>
    public PauseCommandComponent pauseCommand { get { return (PauseCommandComponent)GetComponent(52); } }
    public bool hasPauseCommand { get { return HasComponent(52); } }

    /// <summary>
    /// Both fields are assigned because a pooled instance may still hold an old command and old
    /// flags.
    /// </summary>
    public void AddPauseCommand(PauseCommand newCommand, PauseFlags newFlags) {
        var index = 52;
        var component = (PauseCommandComponent)CreateComponent(index, typeof(PauseCommandComponent));
        component.command = newCommand;
        component.flags = newFlags;
        AddComponent(index, component);
    }

    public void ReplacePauseCommand(PauseCommand newCommand, PauseFlags newFlags) {
        var index = 52;
        var component = (PauseCommandComponent)CreateComponent(index, typeof(PauseCommandComponent));
        component.command = newCommand;
        component.flags = newFlags;
        ReplaceComponent(index, component);
    }

    public void RemovePauseCommand() {
        RemoveComponent(52);
    }

    /// <summary>
    /// Slot 53 holds PauseFlags only, separate from the command in slot 52.
    /// </summary>
    public PauseComponent pause { get { return (PauseComponent)GetComponent(53); } }
    public bool hasPause { get { return HasComponent(53); } }

    /// <summary>
    /// Throws if slot 53 is already filled.
    /// </summary>
    public void AddPause(PauseFlags newFlags) {
        var index = 53;
        var component = (PauseComponent)CreateComponent(index, typeof(PauseComponent));
        component.flags = newFlags;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changes the flags without emptying slot 53, so hasPause stays true throughout.
    /// </summary>
    public void ReplacePause(PauseFlags newFlags) {
        var index = 53;
        var component = (PauseComponent)CreateComponent(index, typeof(PauseComponent));
        component.flags = newFlags;
        ReplaceComponent(index, component);
    }

    public void RemovePause() {
        RemoveComponent(53);
    }

    /// <summary>
    /// Slot 54 flag; repeated sets are no-ops because of the early return.
    /// </summary>
    public bool isPendingSave {
        get { return HasComponent(54); }
        set {
            if (value != isPendingSave) {
                var index = 54;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (PendingSaveComponent)componentPool.Pop()
                            : pendingSaveComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 55 flag, paired with its listener list in slot 56.
    /// </summary>
    public bool isPlayer1Cat {
        get { return HasComponent(55); }
        set {
            if (value != isPlayer1Cat) {
                var index = 55;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Player1CatComponent)componentPool.Pop()
                            : player1CatComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 56 holds IPlayer1CatListener objects.
    /// </summary>
    public Player1CatListenerComponent player1CatListener { get { return (Player1CatListenerComponent)GetComponent(56); } }
    public bool hasPlayer1CatListener { get { return HasComponent(56); } }

    public void AddPlayer1CatListener(List<IPlayer1CatListener> newValue) {
        var index = 56;
        var component = (Player1CatListenerComponent)CreateComponent(index, typeof(Player1CatListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayer1CatListener(List<IPlayer1CatListener> newValue) {
        var index = 56;
        var component = (Player1CatListenerComponent)CreateComponent(index, typeof(Player1CatListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayer1CatListener() {
        RemoveComponent(56);
    }

    /// <summary>
    /// Reuses or creates the slot 56 list and appends before replacing. Registering the same
    /// listener twice stores two entries.
    /// </summary>
    public void AddPlayer1CatListener(IPlayer1CatListener value) {
        var listeners = hasPlayer1CatListener
            ? player1CatListener.value
            : new List<IPlayer1CatListener>();
        listeners.Add(value);
        ReplacePlayer1CatListener(listeners);
    }

    /// <summary>
    /// The getter throws without slot 56. An emptied list removes the component unless false is
    /// passed.
    /// </summary>
    public void RemovePlayer1CatListener(IPlayer1CatListener value, bool removeComponentWhenEmpty = true) {
        var listeners = player1CatListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayer1CatListener();
        } else {
            ReplacePlayer1CatListener(listeners);
        }
    }

    /// <summary>
    /// Slot 57 holds a single PortalID, distinct from the entry and exit portals in slots 7 and 19.
    /// </summary>
    public PortalIDComponent portalID { get { return (PortalIDComponent)GetComponent(57); } }
    public bool hasPortalID { get { return HasComponent(57); } }

    public void AddPortalID(PortalID newValue) {
        var index = 57;
        var component = (PortalIDComponent)CreateComponent(index, typeof(PortalIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePortalID(PortalID newValue) {
        var index = 57;
        var component = (PortalIDComponent)CreateComponent(index, typeof(PortalIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePortalID() {
        RemoveComponent(57);
    }

    /// <summary>
    /// Slot 58 holds a dictionary from PortalID to PortalTrigger.
    /// </summary>
    public PortalIndexComponent portalIndex { get { return (PortalIndexComponent)GetComponent(58); } }
    public bool hasPortalIndex { get { return HasComponent(58); } }

    /// <summary>
    /// The dictionary is stored by reference; entries added to it later are visible through
    /// portalIndex.value without any event.
    /// </summary>
    public void AddPortalIndex(Dictionary<PortalID, PortalTrigger> newValue) {
        var index = 58;
        var component = (PortalIndexComponent)CreateComponent(index, typeof(PortalIndexComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Re-attaching the same or a new dictionary sends the change through the replace path.
    /// </summary>
    public void ReplacePortalIndex(Dictionary<PortalID, PortalTrigger> newValue) {
        var index = 58;
        var component = (PortalIndexComponent)CreateComponent(index, typeof(PortalIndexComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePortalIndex() {
        RemoveComponent(58);
    }

    /// <summary>
    /// Slot 59 flag; same set-if-changed logic as the other flags.
    /// </summary>
    public bool isReturningToTitle {
        get { return HasComponent(59); }
        set {
            if (value != isReturningToTitle) {
                var index = 59;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (ReturningToTitleComponent)componentPool.Pop()
                            : returningToTitleComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Slot 60 holds a RoyalArtsFlags value.
    /// </summary>
    public RoyalArtsFlagsComponent royalArtsFlags { get { return (RoyalArtsFlagsComponent)GetComponent(60); } }
    public bool hasRoyalArtsFlags { get { return HasComponent(60); } }

    /// <summary>
    /// Add-only; use ReplaceRoyalArtsFlags with the full new value to change it.
    /// </summary>
    public void AddRoyalArtsFlags(RoyalArtsFlags newValue) {
        var index = 60;
        var component = (RoyalArtsFlagsComponent)CreateComponent(index, typeof(RoyalArtsFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRoyalArtsFlags(RoyalArtsFlags newValue) {
        var index = 60;
        var component = (RoyalArtsFlagsComponent)CreateComponent(index, typeof(RoyalArtsFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRoyalArtsFlags() {
        RemoveComponent(60);
    }

    /// <summary>
    /// Slot 61 holds a SavedGame value.
    /// </summary>
    public SavedGameComponent savedGame { get { return (SavedGameComponent)GetComponent(61); } }
    public bool hasSavedGame { get { return HasComponent(61); } }

    /// <summary>
    /// Throws when slot 61 is already filled.
    /// </summary>
    public void AddSavedGame(SavedGame newValue) {
        var index = 61;
        var component = (SavedGameComponent)CreateComponent(index, typeof(SavedGameComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSavedGame(SavedGame newValue) {
        var index = 61;
        var component = (SavedGameComponent)CreateComponent(index, typeof(SavedGameComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSavedGame() {
        RemoveComponent(61);
    }

    /// <summary>
    /// Slot 62 holds a single SpellAttained, not the list kept in slot 64.
    /// </summary>
    public SpellAttainedComponent spellAttained { get { return (SpellAttainedComponent)GetComponent(62); } }
    public bool hasSpellAttained { get { return HasComponent(62); } }

    /// <summary>
    /// Add-only; a second add throws.
    /// </summary>
    public void AddSpellAttained(SpellAttained newValue) {
        var index = 62;
        var component = (SpellAttainedComponent)CreateComponent(index, typeof(SpellAttainedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellAttained(SpellAttained newValue) {
        var index = 62;
        var component = (SpellAttainedComponent)CreateComponent(index, typeof(SpellAttainedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellAttained() {
        RemoveComponent(62);
    }

    /// <summary>
    /// Slot 63 keeps its value under the field data.
    /// </summary>
    public SpellDataComponent spellData { get { return (SpellDataComponent)GetComponent(63); } }
    public bool hasSpellData { get { return HasComponent(63); } }

    /// <summary>
    /// Throws if spell data is already attached.
    /// </summary>
    public void AddSpellData(SpellData newData) {
        var index = 63;
        var component = (SpellDataComponent)CreateComponent(index, typeof(SpellDataComponent));
        component.data = newData;
        AddComponent(index, component);
    }

    public void ReplaceSpellData(SpellData newData) {
        var index = 63;
        var component = (SpellDataComponent)CreateComponent(index, typeof(SpellDataComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellData() {
        RemoveComponent(63);
    }

    /// <summary>
    /// Slot 67 sits out of file order, after slots 64 to 66 by number though it appears before
    /// them; the number alone identifies the component.
    /// </summary>
    public SpellSlotComponent spellSlot { get { return (SpellSlotComponent)GetComponent(67); } }
    public bool hasSpellSlot { get { return HasComponent(67); } }

    /// <summary>
    /// Any int is stored as the slot value, with no bound applied here.
    /// </summary>
    public void AddSpellSlot(int newValue) {
        var index = 67;
        var component = (SpellSlotComponent)CreateComponent(index, typeof(SpellSlotComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellSlot(int newValue) {
        var index = 67;
        var component = (SpellSlotComponent)CreateComponent(index, typeof(SpellSlotComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellSlot() {
        RemoveComponent(67);
    }

    /// <summary>
    /// Slot 64 wraps a List&lt;SpellAttained&gt; by reference.
    /// </summary>
    public SpellsAttainedListComponent spellsAttainedList { get { return (SpellsAttainedListComponent)GetComponent(64); } }
    public bool hasSpellsAttainedList { get { return HasComponent(64); } }

    /// <summary>
    /// Stores the caller's list without a copy, and a null list is accepted.
    /// </summary>
    public void AddSpellsAttainedList(List<SpellAttained> newValue) {
        var index = 64;
        var component = (SpellsAttainedListComponent)CreateComponent(index, typeof(SpellsAttainedListComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Pass the edited list back through here so the change goes through the replace path.
    /// </summary>
    public void ReplaceSpellsAttainedList(List<SpellAttained> newValue) {
        var index = 64;
        var component = (SpellsAttainedListComponent)CreateComponent(index, typeof(SpellsAttainedListComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellsAttainedList() {
        RemoveComponent(64);
    }

    /// <summary>
    /// Slot 65 holds ISpellsAttainedListListener objects, and slot 66 holds a separate
    /// removed-listener list.
    /// </summary>
    public SpellsAttainedListListenerComponent spellsAttainedListListener { get { return (SpellsAttainedListListenerComponent)GetComponent(65); } }
    public bool hasSpellsAttainedListListener { get { return HasComponent(65); } }

    public void AddSpellsAttainedListListener(List<ISpellsAttainedListListener> newValue) {
        var index = 65;
        var component = (SpellsAttainedListListenerComponent)CreateComponent(index, typeof(SpellsAttainedListListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellsAttainedListListener(List<ISpellsAttainedListListener> newValue) {
        var index = 65;
        var component = (SpellsAttainedListListenerComponent)CreateComponent(index, typeof(SpellsAttainedListListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellsAttainedListListener() {
        RemoveComponent(65);
    }

    /// <summary>
    /// Reuses or creates the slot 65 list, appends, and re-replaces. Duplicates are kept.
    /// </summary>
    public void AddSpellsAttainedListListener(ISpellsAttainedListListener value) {
        var listeners = hasSpellsAttainedListListener
            ? spellsAttainedListListener.value
            : new List<ISpellsAttainedListListener>();
        listeners.Add(value);
        ReplaceSpellsAttainedListListener(listeners);
    }

    /// <summary>
    /// Requires slot 65 to be filled. By default the component is removed when the last listener
    /// goes.
    /// </summary>
    public void RemoveSpellsAttainedListListener(ISpellsAttainedListListener value, bool removeComponentWhenEmpty = true) {
        var listeners = spellsAttainedListListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSpellsAttainedListListener();
        } else {
            ReplaceSpellsAttainedListListener(listeners);
        }
    }

    /// <summary>
    /// Slot 66, the second listener list for the attained-spells list, kept apart from slot 65.
    /// </summary>
    public SpellsAttainedListRemovedListenerComponent spellsAttainedListRemovedListener { get { return (SpellsAttainedListRemovedListenerComponent)GetComponent(66); } }
    public bool hasSpellsAttainedListRemovedListener { get { return HasComponent(66); } }

    public void AddSpellsAttainedListRemovedListener(List<ISpellsAttainedListRemovedListener> newValue) {
        var index = 66;
        var component = (SpellsAttainedListRemovedListenerComponent)CreateComponent(index, typeof(SpellsAttainedListRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellsAttainedListRemovedListener(List<ISpellsAttainedListRemovedListener> newValue) {
        var index = 66;
        var component = (SpellsAttainedListRemovedListenerComponent)CreateComponent(index, typeof(SpellsAttainedListRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellsAttainedListRemovedListener() {
        RemoveComponent(66);
    }

    /// <summary>
    /// Same sequence on slot 66: the existing list or a new one grows by one entry, then the
    /// component is replaced.
    /// </summary>
    public void AddSpellsAttainedListRemovedListener(ISpellsAttainedListRemovedListener value) {
        var listeners = hasSpellsAttainedListRemovedListener
            ? spellsAttainedListRemovedListener.value
            : new List<ISpellsAttainedListRemovedListener>();
        listeners.Add(value);
        ReplaceSpellsAttainedListRemovedListener(listeners);
    }

    /// <summary>
    /// The getter throws when slot 66 is missing. Only the first matching entry is removed.
    /// </summary>
    public void RemoveSpellsAttainedListRemovedListener(ISpellsAttainedListRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = spellsAttainedListRemovedListener.value;
        listeners.Remove(value);
        // Example: one listener removed leaves Count at 0, so with the default true slot 66 is
        // detached and hasSpellsAttainedListRemovedListener turns false.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSpellsAttainedListRemovedListener();
        } else {
            ReplaceSpellsAttainedListRemovedListener(listeners);
        }
    }
}

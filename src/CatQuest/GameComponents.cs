/*
 * Declares the Entitas components that hold the player's progress and session state: checkpoint
 * positions, collected chests, equipment and spells, experience, level, inventory, pause and
 * portal data. Components marked Unique exist on at most one entity in their context and are
 * reached through generated context accessors. Event attributes make Entitas generate listeners
 * that fire when the component is added or replaced, and also on removal where EventType.Removed
 * is given. PrimaryEntityIndex fields get a generated lookup from each value to a single entity.
 * Components with no fields become boolean flags on the entity.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using UnityEngine;

namespace CatQuest
{
    /// <summary>
    /// Stores one position per player together with a bool flag, all set as one unique component.
    /// </summary>
    [GameState, Unique]
    public class CheckpointComponent : IComponent
    {
        public Vector3 p1position;
        public Vector3 p2position;
        public bool isSaveStone;
    }

    [GameState]
    public class ChestIDComponent : IComponent
    {
        /// <summary>
        /// As a primary index, each TriggerID may sit on at most one GameState entity; Entitas
        /// throws if a second entity is added with the same value.
        /// </summary>
        [PrimaryEntityIndex]
        public TriggerID value;
    }

    [GameState, Unique]
    public class ChestsCollectedComponent : IComponent
    {
        public List<TriggerID> value;
    }

    [GameState, Unique]
    public class EntryPortalComponent : IComponent
    {
        public PortalID portalID;
    }

    [GameState]
    public class EquipOwnerComponent : IComponent
    {
        public Owner value;
    }

    [GameState]
    public class EquipmentComponent : IComponent
    {
        public Equipment value;
    }

    [GameState]
    public class EquipmentItemDataComponent : IComponent
    {
        public EquipmentItemData value;
    }

    [GameState, Unique]
    public class EquipmentListComponent : IComponent
    {
        public List<Equipment> value;
    }

    [GameState]
    public class EquipmentPartTypeComponent : IComponent
    {
        public EquipmentPartType value;
    }

    /// <summary>
    /// Holds one array per owner. The generated listener fires only when the component is replaced,
    /// so changing array elements in place notifies nobody.
    /// </summary>
    [GameState, Unique, Event(EventTarget.Self)]
    public class EquippedItemsComponent : IComponent
    {
        public EquippedItem[] cat;
        public EquippedItem[] dog;
    }

    [GameState, Unique, Event(EventTarget.Self)]
    public class EquippedSpellsComponent : IComponent
    {
        public SpellAttained[] catSpells;
        public SpellAttained[] dogSpells;
    }

    [GameState, Unique]
    public class ExitPortalComponent : IComponent
    {
        public PortalID portalID;
    }

    [GameState, Unique, Event(EventTarget.Self)]
    public sealed class ExperienceComponent : IComponent
    {
        public int value;
    }

    /// <summary>
    /// Has no fields, so it is used only as a flag: present or absent.
    /// </summary>
    [GameState, Unique]
    public class FlyingComponent : IComponent
    {
    }

    [GameState, Unique, Event(EventTarget.Self)]
    public class GameModeComponent : IComponent
    {
        public GameMode value;
    }

    [GameState, Unique, Event(EventTarget.Self)]
    public class GameOverComponent : IComponent
    {
        public bool value;
    }

    [GameState, Unique]
    public class InventoryComponent : IComponent
    {
        public List<ItemData> items;
    }

    [GameState]
    public class InventoryLevelComponent : IComponent
    {
        public int value;
    }

    [GameState]
    public class ItemDataComponent : IComponent
    {
        public ItemData value;
    }

    [GameState]
    public class KeyIDComponent : IComponent
    {
        [PrimaryEntityIndex]
        public KeyID value;
    }

    [GameState, Unique, Event(EventTarget.Self)]
    public sealed class LevelComponent : IComponent
    {
        public int value;
    }

    [GameState, Unique]
    public class MewGameComponent : IComponent
    {
    }

    [GameState, Unique]
    public class MewGameInfoComponent : IComponent
    {
        public MewGameInfo info;
    }

    /// <summary>
    /// A plain serializable class, not a component; MewGameInfoComponent wraps it.
    /// </summary>
    [System.Serializable]
    public class MewGameInfo
    {
        public bool receivedRewards;
        public int remainingLives;

        /// <summary>
        /// Leaves both fields at their defaults, false and 0.
        /// </summary>
        public MewGameInfo() { }
        public MewGameInfo(GameConfigData.MewGameSettings settings)
        {
            receivedRewards = false;
            // A fresh run starts with the configured number of lives and rewards not yet received.
            remainingLives = settings.initialLifeCount;
        }
    }

    [GameState, Unique]
    public class NewGamePlusComponent : IComponent
    {
    }

    [GameState, Unique]
    public class NewGamePlusLevelComponent : IComponent
    {
        public int value;
    }

    /// <summary>
    /// Listeners fire both when the flag is set and when it is cleared.
    /// </summary>
    [GameState, Event(EventTarget.Self), Event(EventTarget.Self, EventType.Removed)]
    public class ObtainedComponent : IComponent
    {
    }

    /// <summary>
    /// Not unique, so several pause requests can exist at once; the unique PauseComponent below
    /// holds the resulting flags.
    /// </summary>
    [GameState]
    public class PauseCommandComponent : IComponent
    {
        public PauseCommand command;
        public PauseFlags flags;
    }

    [GameState, Unique]
    public sealed class PauseComponent : IComponent
    {
        public PauseFlags flags;
    }

    [GameState, Unique, Event(EventTarget.Self)]
    public class Player1CatComponent : IComponent
    {
    }

    [GameState]
    public class PortalIDComponent : IComponent
    {
        [PrimaryEntityIndex]
        public PortalID value;
    }

    /// <summary>
    /// Maps each portal id to its trigger object, separately from the PortalID primary index, which
    /// maps ids to entities.
    /// </summary>
    [GameState, Unique]
    public class PortalIndexComponent : IComponent
    {
        public Dictionary<PortalID, PortalTrigger> value;
    }

    [GameState, Unique]
    public class ReturningToTitleComponent : IComponent
    {
    }

    [GameState, Unique]
    public class SavedGameComponent : IComponent
    {
        public SavedGame value;
    }

    [GameState]
    public class SpellAttainedComponent : IComponent
    {
        public SpellAttained value;
    }

    /// <summary>
    /// Belongs to both the GameState and Combat contexts, so Entitas generates it for each.
    /// </summary>
    [GameState, Combat]
    public class SpellSlotComponent : IComponent
    {
        public int value;
    }

    [GameState, Unique, Event(EventTarget.Self), Event(EventTarget.Self, EventType.Removed)]
    public class SpellsAttainedListComponent : IComponent
    {
        public List<SpellAttained> value;
    }
}

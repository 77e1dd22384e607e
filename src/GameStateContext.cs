/*
 * Keeps game-wide state for an Entitas world, such as checkpoint, gold, level, quests, portals and
 * pause, with each piece stored as a unique component on its own entity. Each valued component
 * gets the same set of members. An entity getter asks a matcher group for its single member, and a
 * component getter and a has-check are built on that getter. Set creates a new entity and throws
 * if one already exists, Replace sets or overwrites, and Remove destroys the holding entity. Flag
 * components instead get an is-property whose setter creates or destroys an entity so that the
 * entity's presence matches the wanted value. Callers must check presence before reading or
 * removing a component.
 */
using CatQuest;
/// <summary>
/// Sealed Entitas context typed to GameStateEntity, so CreateEntity and every group here hand back
/// GameStateEntity instances built by the factory passed in the constructor.
/// </summary>
public sealed class GameStateContext : Entitas.Context<GameStateEntity> {

    /// <summary>
    /// Gives Entitas the total component count and the starting creation index, then a ContextInfo
    /// that names the context "GameState" and carries the lookup's component names and types. Next
    /// come an UnsafeAERC factory, which keeps entity retain counts without recording owners, and a
    /// factory that makes a plain GameStateEntity for each CreateEntity call. The count must agree
    /// with the lookup arrays' length, or Entitas rejects the ContextInfo.
    /// </summary>
    public GameStateContext()
        : base(
            68,
            0,
            new Entitas.ContextInfo("GameState", GameStateComponentsLookup.componentNames, GameStateComponentsLookup.componentTypes),
            entity => new Entitas.UnsafeAERC(),
            () => new GameStateEntity()
        ) {
    }

    /// <summary>
    /// GetGroup returns the context's cached group for the matcher. GetSingleEntity yields null
    /// when no entity carries Checkpoint and throws when more than one does, so every read also
    /// enforces uniqueness.
    /// </summary>
    public GameStateEntity checkpointEntity { get { return GetGroup(GameStateMatcher.Checkpoint).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences checkpointEntity directly, so reading this with no checkpoint set throws a
    /// NullReferenceException; test hasCheckpoint first.
    /// </summary>
    public CheckpointComponent checkpoint { get { return checkpointEntity.checkpoint; } }
    public bool hasCheckpoint { get { return checkpointEntity != null; } }

    /// <summary>
    /// Creates a fresh entity for the checkpoint and adds both player positions and the save-stone
    /// flag. For example, SetCheckpoint(a, b, true) on an empty context returns the new entity,
    /// while a second call throws because hasCheckpoint is then true.
    /// </summary>
    public GameStateEntity SetCheckpoint(UnityEngine.Vector3 newP1position, UnityEngine.Vector3 newP2position, bool newIsSaveStone) {
        // This guard keeps the unique-component rule. Without it a second checkpoint entity would
        // make GetSingleEntity throw on the next read of checkpointEntity.
        if (hasCheckpoint) {
            throw new Entitas.EntitasException("Could not set Checkpoint!\n" + this + " already has an entity with CheckpointComponent!",
                "You should check if the context already has a checkpointEntity before setting it or use context.ReplaceCheckpoint().");
        }
        var entity = CreateEntity();
        entity.AddCheckpoint(newP1position, newP2position, newIsSaveStone);
        return entity;
    }

    /// <summary>
    /// Upsert: with no checkpoint it falls through to SetCheckpoint, otherwise it swaps the
    /// component on the existing entity, so the entity stays the same across updates.
    /// </summary>
    public void ReplaceCheckpoint(UnityEngine.Vector3 newP1position, UnityEngine.Vector3 newP2position, bool newIsSaveStone) {
        var entity = checkpointEntity;
        if (entity == null) {
            entity = SetCheckpoint(newP1position, newP2position, newIsSaveStone);
        } else {
            entity.ReplaceCheckpoint(newP1position, newP2position, newIsSaveStone);
        }
    }

    /// <summary>
    /// Destroys the whole holding entity rather than removing only the component, so anything else
    /// attached to that entity goes too. With no checkpoint, checkpointEntity is null and this call
    /// throws.
    /// </summary>
    public void RemoveCheckpoint() {
        checkpointEntity.Destroy();
    }

    /// <summary>
    /// Single-entity lookup for the collected-chest list; it is null when no entity has
    /// ChestsCollected.
    /// </summary>
    public GameStateEntity chestsCollectedEntity { get { return GetGroup(GameStateMatcher.ChestsCollected).GetSingleEntity(); } }
    public ChestsCollectedComponent chestsCollected { get { return chestsCollectedEntity.chestsCollected; } }
    public bool hasChestsCollected { get { return chestsCollectedEntity != null; } }

    /// <summary>
    /// Takes the TriggerID list as given and passes it to AddChestsCollected; nothing here checks
    /// it for null or duplicates.
    /// </summary>
    public GameStateEntity SetChestsCollected(System.Collections.Generic.List<CatQuest.Data.TriggerID> newValue) {
        if (hasChestsCollected) {
            throw new Entitas.EntitasException("Could not set ChestsCollected!\n" + this + " already has an entity with ChestsCollectedComponent!",
                "You should check if the context already has a chestsCollectedEntity before setting it or use context.ReplaceChestsCollected().");
        }
        var entity = CreateEntity();
        entity.AddChestsCollected(newValue);
        return entity;
    }

    /// <summary>
    /// Calling this twice keeps one entity: the first call creates it through SetChestsCollected
    /// and the second replaces the component in place.
    /// </summary>
    public void ReplaceChestsCollected(System.Collections.Generic.List<CatQuest.Data.TriggerID> newValue) {
        var entity = chestsCollectedEntity;
        if (entity == null) {
            entity = SetChestsCollected(newValue);
        } else {
            entity.ReplaceChestsCollected(newValue);
        }
    }

    /// <summary>
    /// Throws when hasChestsCollected is false, because Destroy is then called on the null returned
    /// by the getter.
    /// </summary>
    public void RemoveChestsCollected() {
        chestsCollectedEntity.Destroy();
    }

    /// <summary>
    /// Returns the entity holding the active quest ID, or null if none has been set.
    /// </summary>
    public GameStateEntity currentQuestEntity { get { return GetGroup(GameStateMatcher.CurrentQuest).GetSingleEntity(); } }
    public CurrentQuestComponent currentQuest { get { return currentQuestEntity.currentQuest; } }
    public bool hasCurrentQuest { get { return currentQuestEntity != null; } }

    /// <summary>
    /// When a current quest already exists, this fails with an EntitasException whose message names
    /// this context and whose hint points to ReplaceCurrentQuest.
    /// </summary>
    public GameStateEntity SetCurrentQuest(CatQuest.Data.QuestID newQuestID) {
        if (hasCurrentQuest) {
            throw new Entitas.EntitasException("Could not set CurrentQuest!\n" + this + " already has an entity with CurrentQuestComponent!",
                "You should check if the context already has a currentQuestEntity before setting it or use context.ReplaceCurrentQuest().");
        }
        var entity = CreateEntity();
        entity.AddCurrentQuest(newQuestID);
        return entity;
    }

    /// <summary>
    /// Safer way to change the active quest ID, since unlike SetCurrentQuest it never throws when
    /// an entity already exists.
    /// </summary>
    public void ReplaceCurrentQuest(CatQuest.Data.QuestID newQuestID) {
        var entity = currentQuestEntity;
        if (entity == null) {
            entity = SetCurrentQuest(newQuestID);
        } else {
            entity.ReplaceCurrentQuest(newQuestID);
        }
    }

    /// <summary>
    /// Destroys the current-quest entity, so hasCurrentQuest turns false afterwards; requires that
    /// one exists.
    /// </summary>
    public void RemoveCurrentQuest() {
        currentQuestEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the cleared-dungeon counter entity.
    /// </summary>
    public GameStateEntity dungeonsClearedEntity { get { return GetGroup(GameStateMatcher.DungeonsCleared).GetSingleEntity(); } }
    public DungeonsClearedComponent dungeonsCleared { get { return dungeonsClearedEntity.dungeonsCleared; } }
    public bool hasDungeonsCleared { get { return dungeonsClearedEntity != null; } }

    /// <summary>
    /// Starts the counter on a new entity; a value of zero is stored as given and still makes
    /// hasDungeonsCleared true.
    /// </summary>
    public GameStateEntity SetDungeonsCleared(int newValue) {
        if (hasDungeonsCleared) {
            throw new Entitas.EntitasException("Could not set DungeonsCleared!\n" + this + " already has an entity with DungeonsClearedComponent!",
                "You should check if the context already has a dungeonsClearedEntity before setting it or use context.ReplaceDungeonsCleared().");
        }
        var entity = CreateEntity();
        entity.AddDungeonsCleared(newValue);
        return entity;
    }

    /// <summary>
    /// If the entity exists, a count such as 3 swaps in a component holding 3 on the same entity.
    /// Nothing here increments the old value or rejects negative numbers.
    /// </summary>
    public void ReplaceDungeonsCleared(int newValue) {
        var entity = dungeonsClearedEntity;
        if (entity == null) {
            entity = SetDungeonsCleared(newValue);
        } else {
            entity.ReplaceDungeonsCleared(newValue);
        }
    }

    public void RemoveDungeonsCleared() {
        dungeonsClearedEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entry-portal entity, which is kept apart from the exit portal.
    /// </summary>
    public GameStateEntity entryPortalEntity { get { return GetGroup(GameStateMatcher.EntryPortal).GetSingleEntity(); } }
    public EntryPortalComponent entryPortal { get { return entryPortalEntity.entryPortal; } }
    public bool hasEntryPortal { get { return entryPortalEntity != null; } }

    /// <summary>
    /// Adds the PortalID on its own entity; throws if an entry portal is already stored.
    /// </summary>
    public GameStateEntity SetEntryPortal(CatQuest.Data.PortalID newPortalID) {
        if (hasEntryPortal) {
            throw new Entitas.EntitasException("Could not set EntryPortal!\n" + this + " already has an entity with EntryPortalComponent!",
                "You should check if the context already has a entryPortalEntity before setting it or use context.ReplaceEntryPortal().");
        }
        var entity = CreateEntity();
        entity.AddEntryPortal(newPortalID);
        return entity;
    }

    /// <summary>
    /// Overwrites the entry PortalID in place when present and creates it when absent, so callers
    /// need not test hasEntryPortal first.
    /// </summary>
    public void ReplaceEntryPortal(CatQuest.Data.PortalID newPortalID) {
        var entity = entryPortalEntity;
        if (entity == null) {
            entity = SetEntryPortal(newPortalID);
        } else {
            entity.ReplaceEntryPortal(newPortalID);
        }
    }

    public void RemoveEntryPortal() {
        entryPortalEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the current CQ2.Environment value.
    /// </summary>
    public GameStateEntity environmentEntity { get { return GetGroup(GameStateMatcher.Environment).GetSingleEntity(); } }
    public EnvironmentComponent environment { get { return environmentEntity.environment; } }
    public bool hasEnvironment { get { return environmentEntity != null; } }

    /// <summary>
    /// Creates the environment entity, and throws if one already exists because a second would
    /// break the single-entity read in environmentEntity.
    /// </summary>
    public GameStateEntity SetEnvironment(CQ2.Environment newValue) {
        if (hasEnvironment) {
            throw new Entitas.EntitasException("Could not set Environment!\n" + this + " already has an entity with EnvironmentComponent!",
                "You should check if the context already has a environmentEntity before setting it or use context.ReplaceEnvironment().");
        }
        var entity = CreateEntity();
        entity.AddEnvironment(newValue);
        return entity;
    }

    /// <summary>
    /// Switches the stored environment without changing the holding entity, or creates it on first
    /// use.
    /// </summary>
    public void ReplaceEnvironment(CQ2.Environment newValue) {
        var entity = environmentEntity;
        if (entity == null) {
            entity = SetEnvironment(newValue);
        } else {
            entity.ReplaceEnvironment(newValue);
        }
    }

    public void RemoveEnvironment() {
        environmentEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the equipment list.
    /// </summary>
    public GameStateEntity equipmentListEntity { get { return GetGroup(GameStateMatcher.EquipmentList).GetSingleEntity(); } }
    public EquipmentListComponent equipmentList { get { return equipmentListEntity.equipmentList; } }
    public bool hasEquipmentList { get { return equipmentListEntity != null; } }

    /// <summary>
    /// Stores the given Equipment list on a new entity; the list is not inspected here.
    /// </summary>
    public GameStateEntity SetEquipmentList(System.Collections.Generic.List<Equipment> newValue) {
        if (hasEquipmentList) {
            throw new Entitas.EntitasException("Could not set EquipmentList!\n" + this + " already has an entity with EquipmentListComponent!",
                "You should check if the context already has a equipmentListEntity before setting it or use context.ReplaceEquipmentList().");
        }
        var entity = CreateEntity();
        entity.AddEquipmentList(newValue);
        return entity;
    }

    /// <summary>
    /// Replaces the equipment list component as a whole; editing single entries means building the
    /// list and passing it here.
    /// </summary>
    public void ReplaceEquipmentList(System.Collections.Generic.List<Equipment> newValue) {
        var entity = equipmentListEntity;
        if (entity == null) {
            entity = SetEquipmentList(newValue);
        } else {
            entity.ReplaceEquipmentList(newValue);
        }
    }

    public void RemoveEquipmentList() {
        equipmentListEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding both players' equipped-item arrays.
    /// </summary>
    public GameStateEntity equippedItemsEntity { get { return GetGroup(GameStateMatcher.EquippedItems).GetSingleEntity(); } }
    public EquippedItemsComponent equippedItems { get { return equippedItemsEntity.equippedItems; } }
    public bool hasEquippedItems { get { return equippedItemsEntity != null; } }

    /// <summary>
    /// Takes the cat and dog arrays together so both go into one component on one entity. Neither
    /// array is checked for null or length here.
    /// </summary>
    public GameStateEntity SetEquippedItems(EquippedItem[] newCat, EquippedItem[] newDog) {
        if (hasEquippedItems) {
            throw new Entitas.EntitasException("Could not set EquippedItems!\n" + this + " already has an entity with EquippedItemsComponent!",
                "You should check if the context already has a equippedItemsEntity before setting it or use context.ReplaceEquippedItems().");
        }
        var entity = CreateEntity();
        entity.AddEquippedItems(newCat, newDog);
        return entity;
    }

    /// <summary>
    /// Both arrays must be passed even when only one player's items change, because the whole
    /// component is replaced.
    /// </summary>
    public void ReplaceEquippedItems(EquippedItem[] newCat, EquippedItem[] newDog) {
        var entity = equippedItemsEntity;
        if (entity == null) {
            entity = SetEquippedItems(newCat, newDog);
        } else {
            entity.ReplaceEquippedItems(newCat, newDog);
        }
    }

    public void RemoveEquippedItems() {
        equippedItemsEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding both players' equipped-spell arrays.
    /// </summary>
    public GameStateEntity equippedSpellsEntity { get { return GetGroup(GameStateMatcher.EquippedSpells).GetSingleEntity(); } }
    public EquippedSpellsComponent equippedSpells { get { return equippedSpellsEntity.equippedSpells; } }
    public bool hasEquippedSpells { get { return equippedSpellsEntity != null; } }

    /// <summary>
    /// Stores the cat and dog spell arrays in one component on a new entity; it throws when an
    /// equipped-spells entity already exists.
    /// </summary>
    public GameStateEntity SetEquippedSpells(SpellAttained[] newCatSpells, SpellAttained[] newDogSpells) {
        if (hasEquippedSpells) {
            throw new Entitas.EntitasException("Could not set EquippedSpells!\n" + this + " already has an entity with EquippedSpellsComponent!",
                "You should check if the context already has a equippedSpellsEntity before setting it or use context.ReplaceEquippedSpells().");
        }
        var entity = CreateEntity();
        entity.AddEquippedSpells(newCatSpells, newDogSpells);
        return entity;
    }

    /// <summary>
    /// Like ReplaceEquippedItems, this replaces both arrays at once, so pass the unchanged array
    /// for the other player.
    /// </summary>
    public void ReplaceEquippedSpells(SpellAttained[] newCatSpells, SpellAttained[] newDogSpells) {
        var entity = equippedSpellsEntity;
        if (entity == null) {
            entity = SetEquippedSpells(newCatSpells, newDogSpells);
        } else {
            entity.ReplaceEquippedSpells(newCatSpells, newDogSpells);
        }
    }

    public void RemoveEquippedSpells() {
        equippedSpellsEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the exit-portal entity; a stored entry portal does not affect it.
    /// </summary>
    public GameStateEntity exitPortalEntity { get { return GetGroup(GameStateMatcher.ExitPortal).GetSingleEntity(); } }
    public ExitPortalComponent exitPortal { get { return exitPortalEntity.exitPortal; } }
    public bool hasExitPortal { get { return exitPortalEntity != null; } }

    /// <summary>
    /// Adds the exit PortalID on its own entity, apart from any entry-portal entity.
    /// </summary>
    public GameStateEntity SetExitPortal(CatQuest.Data.PortalID newPortalID) {
        if (hasExitPortal) {
            throw new Entitas.EntitasException("Could not set ExitPortal!\n" + this + " already has an entity with ExitPortalComponent!",
                "You should check if the context already has a exitPortalEntity before setting it or use context.ReplaceExitPortal().");
        }
        var entity = CreateEntity();
        entity.AddExitPortal(newPortalID);
        return entity;
    }

    /// <summary>
    /// Creates or overwrites the exit PortalID; the entry portal is left as it is.
    /// </summary>
    public void ReplaceExitPortal(CatQuest.Data.PortalID newPortalID) {
        var entity = exitPortalEntity;
        if (entity == null) {
            entity = SetExitPortal(newPortalID);
        } else {
            entity.ReplaceExitPortal(newPortalID);
        }
    }

    public void RemoveExitPortal() {
        exitPortalEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the experience total entity.
    /// </summary>
    public GameStateEntity experienceEntity { get { return GetGroup(GameStateMatcher.Experience).GetSingleEntity(); } }
    public ExperienceComponent experience { get { return experienceEntity.experience; } }
    public bool hasExperience { get { return experienceEntity != null; } }

    /// <summary>
    /// Stores the starting experience value on a new entity.
    /// </summary>
    public GameStateEntity SetExperience(int newValue) {
        if (hasExperience) {
            throw new Entitas.EntitasException("Could not set Experience!\n" + this + " already has an entity with ExperienceComponent!",
                "You should check if the context already has a experienceEntity before setting it or use context.ReplaceExperience().");
        }
        var entity = CreateEntity();
        entity.AddExperience(newValue);
        return entity;
    }

    /// <summary>
    /// Sets the stored total outright. To add experience, read experience first and pass the sum;
    /// for example, 120 plus 30 gives ReplaceExperience(150).
    /// </summary>
    public void ReplaceExperience(int newValue) {
        var entity = experienceEntity;
        if (entity == null) {
            entity = SetExperience(newValue);
        } else {
            entity.ReplaceExperience(newValue);
        }
    }

    public void RemoveExperience() {
        experienceEntity.Destroy();
    }

    /// <summary>
    /// Flag lookup: an entity counts here only while its Flying flag is set.
    /// </summary>
    public GameStateEntity flyingEntity { get { return GetGroup(GameStateMatcher.Flying).GetSingleEntity(); } }

    /// <summary>
    /// The flag's value is simply whether a flagged entity exists; no bool is stored on the
    /// context.
    /// </summary>
    public bool isFlying {
        get { return flyingEntity != null; }
        set {
            var entity = flyingEntity;
            // Acts only when the wanted value differs from the present state. Setting true twice
            // creates one entity, and setting false when none exists does nothing rather than
            // dereferencing null.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFlying = true;
                } else {
                    // Clearing destroys the entity instead of unsetting its flag, which also drops
                    // any other components placed on it.
                    entity.Destroy();
                }
            }
        }
    }

    public GameStateEntity friendlyReviveEffectEntity { get { return GetGroup(GameStateMatcher.FriendlyReviveEffect).GetSingleEntity(); } }

    /// <summary>
    /// Same create-or-destroy toggle. Going from false to true creates an entity, setting true
    /// again does nothing, and setting false destroys it.
    /// </summary>
    public bool isFriendlyReviveEffect {
        get { return friendlyReviveEffectEntity != null; }
        set {
            var entity = friendlyReviveEffectEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFriendlyReviveEffect = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Lookup for the difficulty entity.
    /// </summary>
    public GameStateEntity gameDifficultyEntity { get { return GetGroup(GameStateMatcher.GameDifficulty).GetSingleEntity(); } }
    public GameDifficultyComponent gameDifficulty { get { return gameDifficultyEntity.gameDifficulty; } }
    public bool hasGameDifficulty { get { return gameDifficultyEntity != null; } }

    /// <summary>
    /// Stores the chosen GameDifficulty on a new entity; throws if a difficulty is already present.
    /// </summary>
    public GameStateEntity SetGameDifficulty(GameDifficulty newValue) {
        if (hasGameDifficulty) {
            throw new Entitas.EntitasException("Could not set GameDifficulty!\n" + this + " already has an entity with GameDifficultyComponent!",
                "You should check if the context already has a gameDifficultyEntity before setting it or use context.ReplaceGameDifficulty().");
        }
        var entity = CreateEntity();
        entity.AddGameDifficulty(newValue);
        return entity;
    }

    /// <summary>
    /// Changes difficulty in place once it exists, keeping the same holding entity.
    /// </summary>
    public void ReplaceGameDifficulty(GameDifficulty newValue) {
        var entity = gameDifficultyEntity;
        if (entity == null) {
            entity = SetGameDifficulty(newValue);
        } else {
            entity.ReplaceGameDifficulty(newValue);
        }
    }

    public void RemoveGameDifficulty() {
        gameDifficultyEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the game-mode entity.
    /// </summary>
    public GameStateEntity gameModeEntity { get { return GetGroup(GameStateMatcher.GameMode).GetSingleEntity(); } }
    public GameModeComponent gameMode { get { return gameModeEntity.gameMode; } }
    public bool hasGameMode { get { return gameModeEntity != null; } }

    /// <summary>
    /// Stores the GameMode value on a new entity; a second call without removal throws.
    /// </summary>
    public GameStateEntity SetGameMode(GameMode newValue) {
        if (hasGameMode) {
            throw new Entitas.EntitasException("Could not set GameMode!\n" + this + " already has an entity with GameModeComponent!",
                "You should check if the context already has a gameModeEntity before setting it or use context.ReplaceGameMode().");
        }
        var entity = CreateEntity();
        entity.AddGameMode(newValue);
        return entity;
    }

    public void ReplaceGameMode(GameMode newValue) {
        var entity = gameModeEntity;
        if (entity == null) {
            entity = SetGameMode(newValue);
        } else {
            entity.ReplaceGameMode(newValue);
        }
    }

    public void RemoveGameMode() {
        gameModeEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the game-over entity.
    /// </summary>
    public GameStateEntity gameOverEntity { get { return GetGroup(GameStateMatcher.GameOver).GetSingleEntity(); } }
    public GameOverComponent gameOver { get { return gameOverEntity.gameOver; } }
    public bool hasGameOver { get { return gameOverEntity != null; } }

    /// <summary>
    /// Stores the boolean as a valued component, unlike the flag components, so hasGameOver can be
    /// true while the stored value is false.
    /// </summary>
    public GameStateEntity SetGameOver(bool newValue) {
        if (hasGameOver) {
            throw new Entitas.EntitasException("Could not set GameOver!\n" + this + " already has an entity with GameOverComponent!",
                "You should check if the context already has a gameOverEntity before setting it or use context.ReplaceGameOver().");
        }
        var entity = CreateEntity();
        entity.AddGameOver(newValue);
        return entity;
    }

    /// <summary>
    /// Use this to flip the stored game-over value; it creates the entity on first use.
    /// </summary>
    public void ReplaceGameOver(bool newValue) {
        var entity = gameOverEntity;
        if (entity == null) {
            entity = SetGameOver(newValue);
        } else {
            entity.ReplaceGameOver(newValue);
        }
    }

    public void RemoveGameOver() {
        gameOverEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the GameStateFlags value.
    /// </summary>
    public GameStateEntity gameStateFlagsEntity { get { return GetGroup(GameStateMatcher.GameStateFlags).GetSingleEntity(); } }
    public GameStateFlagsComponent gameStateFlags { get { return gameStateFlagsEntity.gameStateFlags; } }
    public bool hasGameStateFlags { get { return gameStateFlagsEntity != null; } }

    /// <summary>
    /// Adds the whole GameStateFlags value at once; nothing here merges it with earlier flags.
    /// </summary>
    public GameStateEntity SetGameStateFlags(GameStateFlags newValue) {
        if (hasGameStateFlags) {
            throw new Entitas.EntitasException("Could not set GameStateFlags!\n" + this + " already has an entity with GameStateFlagsComponent!",
                "You should check if the context already has a gameStateFlagsEntity before setting it or use context.ReplaceGameStateFlags().");
        }
        var entity = CreateEntity();
        entity.AddGameStateFlags(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the full flags value, so setting one flag means combining it with the current
    /// value before calling.
    /// </summary>
    public void ReplaceGameStateFlags(GameStateFlags newValue) {
        var entity = gameStateFlagsEntity;
        if (entity == null) {
            entity = SetGameStateFlags(newValue);
        } else {
            entity.ReplaceGameStateFlags(newValue);
        }
    }

    public void RemoveGameStateFlags() {
        gameStateFlagsEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the gold entity.
    /// </summary>
    public GameStateEntity goldEntity { get { return GetGroup(GameStateMatcher.Gold).GetSingleEntity(); } }
    public GoldComponent gold { get { return goldEntity.gold; } }
    public bool hasGold { get { return goldEntity != null; } }

    /// <summary>
    /// Stores the gold amount on a new entity; nothing here bounds the amount.
    /// </summary>
    public GameStateEntity SetGold(int newValue) {
        if (hasGold) {
            throw new Entitas.EntitasException("Could not set Gold!\n" + this + " already has an entity with GoldComponent!",
                "You should check if the context already has a goldEntity before setting it or use context.ReplaceGold().");
        }
        var entity = CreateEntity();
        entity.AddGold(newValue);
        return entity;
    }

    /// <summary>
    /// Replaces the amount outright. For example, spending 40 from 100 means passing 60, because
    /// nothing here subtracts.
    /// </summary>
    public void ReplaceGold(int newValue) {
        var entity = goldEntity;
        if (entity == null) {
            entity = SetGold(newValue);
        } else {
            entity.ReplaceGold(newValue);
        }
    }

    public void RemoveGold() {
        goldEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the inventory entity.
    /// </summary>
    public GameStateEntity inventoryEntity { get { return GetGroup(GameStateMatcher.Inventory).GetSingleEntity(); } }
    public InventoryComponent inventory { get { return inventoryEntity.inventory; } }
    public bool hasInventory { get { return inventoryEntity != null; } }

    /// <summary>
    /// Adds the ItemData list as the inventory component on a new entity.
    /// </summary>
    public GameStateEntity SetInventory(System.Collections.Generic.List<CatQuest.Data.ItemData> newItems) {
        if (hasInventory) {
            throw new Entitas.EntitasException("Could not set Inventory!\n" + this + " already has an entity with InventoryComponent!",
                "You should check if the context already has a inventoryEntity before setting it or use context.ReplaceInventory().");
        }
        var entity = CreateEntity();
        entity.AddInventory(newItems);
        return entity;
    }

    /// <summary>
    /// Swaps in the whole item list; entries are not merged with the previous list.
    /// </summary>
    public void ReplaceInventory(System.Collections.Generic.List<CatQuest.Data.ItemData> newItems) {
        var entity = inventoryEntity;
        if (entity == null) {
            entity = SetInventory(newItems);
        } else {
            entity.ReplaceInventory(newItems);
        }
    }

    public void RemoveInventory() {
        inventoryEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the player level entity.
    /// </summary>
    public GameStateEntity levelEntity { get { return GetGroup(GameStateMatcher.Level).GetSingleEntity(); } }
    public LevelComponent level { get { return levelEntity.level; } }
    public bool hasLevel { get { return levelEntity != null; } }

    /// <summary>
    /// Stores the level number on a new entity; throws when a level is already set.
    /// </summary>
    public GameStateEntity SetLevel(int newValue) {
        if (hasLevel) {
            throw new Entitas.EntitasException("Could not set Level!\n" + this + " already has an entity with LevelComponent!",
                "You should check if the context already has a levelEntity before setting it or use context.ReplaceLevel().");
        }
        var entity = CreateEntity();
        entity.AddLevel(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the level in place, or creates it on first use.
    /// </summary>
    public void ReplaceLevel(int newValue) {
        var entity = levelEntity;
        if (entity == null) {
            entity = SetLevel(newValue);
        } else {
            entity.ReplaceLevel(newValue);
        }
    }

    public void RemoveLevel() {
        levelEntity.Destroy();
    }

    /// <summary>
    /// Flag lookup for the MewGame marker entity.
    /// </summary>
    public GameStateEntity mewGameEntity { get { return GetGroup(GameStateMatcher.MewGame).GetSingleEntity(); } }

    /// <summary>
    /// Toggles the MewGame marker by creating or destroying its entity; repeating the same value
    /// has no effect.
    /// </summary>
    public bool isMewGame {
        get { return mewGameEntity != null; }
        set {
            var entity = mewGameEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isMewGame = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Lookup for the entity holding the MewGameFlags value.
    /// </summary>
    public GameStateEntity mewGameFlagsEntity { get { return GetGroup(GameStateMatcher.MewGameFlags).GetSingleEntity(); } }
    public MewGameFlagsComponent mewGameFlags { get { return mewGameFlagsEntity.mewGameFlags; } }
    public bool hasMewGameFlags { get { return mewGameFlagsEntity != null; } }

    /// <summary>
    /// Stores the MewGameFlags value on its own entity, separate from the MewGame marker.
    /// </summary>
    public GameStateEntity SetMewGameFlags(MewGameFlags newValue) {
        if (hasMewGameFlags) {
            throw new Entitas.EntitasException("Could not set MewGameFlags!\n" + this + " already has an entity with MewGameFlagsComponent!",
                "You should check if the context already has a mewGameFlagsEntity before setting it or use context.ReplaceMewGameFlags().");
        }
        var entity = CreateEntity();
        entity.AddMewGameFlags(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the whole MewGameFlags value, so combine flags before calling.
    /// </summary>
    public void ReplaceMewGameFlags(MewGameFlags newValue) {
        var entity = mewGameFlagsEntity;
        if (entity == null) {
            entity = SetMewGameFlags(newValue);
        } else {
            entity.ReplaceMewGameFlags(newValue);
        }
    }

    public void RemoveMewGameFlags() {
        mewGameFlagsEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the MewGameInfo data.
    /// </summary>
    public GameStateEntity mewGameInfoEntity { get { return GetGroup(GameStateMatcher.MewGameInfo).GetSingleEntity(); } }
    public MewGameInfoComponent mewGameInfo { get { return mewGameInfoEntity.mewGameInfo; } }
    public bool hasMewGameInfo { get { return mewGameInfoEntity != null; } }

    /// <summary>
    /// Adds the MewGameInfo object on a new entity; throws if one already exists.
    /// </summary>
    public GameStateEntity SetMewGameInfo(MewGameInfo newInfo) {
        if (hasMewGameInfo) {
            throw new Entitas.EntitasException("Could not set MewGameInfo!\n" + this + " already has an entity with MewGameInfoComponent!",
                "You should check if the context already has a mewGameInfoEntity before setting it or use context.ReplaceMewGameInfo().");
        }
        var entity = CreateEntity();
        entity.AddMewGameInfo(newInfo);
        return entity;
    }

    /// <summary>
    /// Creates or overwrites the MewGameInfo data on the single holding entity.
    /// </summary>
    public void ReplaceMewGameInfo(MewGameInfo newInfo) {
        var entity = mewGameInfoEntity;
        if (entity == null) {
            entity = SetMewGameInfo(newInfo);
        } else {
            entity.ReplaceMewGameInfo(newInfo);
        }
    }

    public void RemoveMewGameInfo() {
        mewGameInfoEntity.Destroy();
    }

    /// <summary>
    /// Flag lookup for the NewGamePlus marker.
    /// </summary>
    public GameStateEntity newGamePlusEntity { get { return GetGroup(GameStateMatcher.NewGamePlus).GetSingleEntity(); } }

    /// <summary>
    /// isNewGamePlus and newGamePlusLevel are separate unique components on separate entities, so
    /// setting one neither sets nor clears the other.
    /// </summary>
    public bool isNewGamePlus {
        get { return newGamePlusEntity != null; }
        set {
            var entity = newGamePlusEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isNewGamePlus = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Lookup for the entity holding the new-game-plus level number.
    /// </summary>
    public GameStateEntity newGamePlusLevelEntity { get { return GetGroup(GameStateMatcher.NewGamePlusLevel).GetSingleEntity(); } }
    public NewGamePlusLevelComponent newGamePlusLevel { get { return newGamePlusLevelEntity.newGamePlusLevel; } }
    public bool hasNewGamePlusLevel { get { return newGamePlusLevelEntity != null; } }

    /// <summary>
    /// Stores the level number on a new entity, even when the NewGamePlus marker is off.
    /// </summary>
    public GameStateEntity SetNewGamePlusLevel(int newValue) {
        if (hasNewGamePlusLevel) {
            throw new Entitas.EntitasException("Could not set NewGamePlusLevel!\n" + this + " already has an entity with NewGamePlusLevelComponent!",
                "You should check if the context already has a newGamePlusLevelEntity before setting it or use context.ReplaceNewGamePlusLevel().");
        }
        var entity = CreateEntity();
        entity.AddNewGamePlusLevel(newValue);
        return entity;
    }

    /// <summary>
    /// Replaces the number in place or creates the entity if absent.
    /// </summary>
    public void ReplaceNewGamePlusLevel(int newValue) {
        var entity = newGamePlusLevelEntity;
        if (entity == null) {
            entity = SetNewGamePlusLevel(newValue);
        } else {
            entity.ReplaceNewGamePlusLevel(newValue);
        }
    }

    public void RemoveNewGamePlusLevel() {
        newGamePlusLevelEntity.Destroy();
    }

    /// <summary>
    /// Kept apart from currentQuest, with its own entity; nothing here moves the next quest into
    /// the current one.
    /// </summary>
    public GameStateEntity nextQuestEntity { get { return GetGroup(GameStateMatcher.NextQuest).GetSingleEntity(); } }
    public NextQuestComponent nextQuest { get { return nextQuestEntity.nextQuest; } }
    public bool hasNextQuest { get { return nextQuestEntity != null; } }

    /// <summary>
    /// Adds the next quest ID on a new entity; throws when one is already queued.
    /// </summary>
    public GameStateEntity SetNextQuest(CatQuest.Data.QuestID newQuestID) {
        if (hasNextQuest) {
            throw new Entitas.EntitasException("Could not set NextQuest!\n" + this + " already has an entity with NextQuestComponent!",
                "You should check if the context already has a nextQuestEntity before setting it or use context.ReplaceNextQuest().");
        }
        var entity = CreateEntity();
        entity.AddNextQuest(newQuestID);
        return entity;
    }

    /// <summary>
    /// Overwrites the queued quest ID, or creates it on first use.
    /// </summary>
    public void ReplaceNextQuest(CatQuest.Data.QuestID newQuestID) {
        var entity = nextQuestEntity;
        if (entity == null) {
            entity = SetNextQuest(newQuestID);
        } else {
            entity.ReplaceNextQuest(newQuestID);
        }
    }

    public void RemoveNextQuest() {
        nextQuestEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the pause flags.
    /// </summary>
    public GameStateEntity pauseEntity { get { return GetGroup(GameStateMatcher.Pause).GetSingleEntity(); } }
    public PauseComponent pause { get { return pauseEntity.pause; } }
    public bool hasPause { get { return pauseEntity != null; } }

    /// <summary>
    /// Stores the PauseFlags on a new entity; a later change must go through ReplacePause, because
    /// a second Set throws.
    /// </summary>
    public GameStateEntity SetPause(PauseFlags newFlags) {
        if (hasPause) {
            throw new Entitas.EntitasException("Could not set Pause!\n" + this + " already has an entity with PauseComponent!",
                "You should check if the context already has a pauseEntity before setting it or use context.ReplacePause().");
        }
        var entity = CreateEntity();
        entity.AddPause(newFlags);
        return entity;
    }

    /// <summary>
    /// Replaces the whole PauseFlags value, so a caller keeping other pause reasons must combine
    /// them into newFlags.
    /// </summary>
    public void ReplacePause(PauseFlags newFlags) {
        var entity = pauseEntity;
        if (entity == null) {
            entity = SetPause(newFlags);
        } else {
            entity.ReplacePause(newFlags);
        }
    }

    /// <summary>
    /// Destroys the pause entity, after which hasPause is false; requires that it exists.
    /// </summary>
    public void RemovePause() {
        pauseEntity.Destroy();
    }

    public GameStateEntity pendingSaveEntity { get { return GetGroup(GameStateMatcher.PendingSave).GetSingleEntity(); } }

    /// <summary>
    /// Toggles a PendingSave marker entity; setting true while one exists leaves that entity as it
    /// is.
    /// </summary>
    public bool isPendingSave {
        get { return pendingSaveEntity != null; }
        set {
            var entity = pendingSaveEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isPendingSave = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GameStateEntity player1CatEntity { get { return GetGroup(GameStateMatcher.Player1Cat).GetSingleEntity(); } }

    /// <summary>
    /// Toggle whose entity exists only while true, so its absence is what makes the value false.
    /// </summary>
    public bool isPlayer1Cat {
        get { return player1CatEntity != null; }
        set {
            var entity = player1CatEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isPlayer1Cat = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Lookup for the entity holding the PortalID-to-PortalTrigger dictionary.
    /// </summary>
    public GameStateEntity portalIndexEntity { get { return GetGroup(GameStateMatcher.PortalIndex).GetSingleEntity(); } }
    public PortalIndexComponent portalIndex { get { return portalIndexEntity.portalIndex; } }
    public bool hasPortalIndex { get { return portalIndexEntity != null; } }

    /// <summary>
    /// Stores the dictionary on a new entity; duplicate keys cannot occur, because Dictionary keys
    /// are unique.
    /// </summary>
    public GameStateEntity SetPortalIndex(System.Collections.Generic.Dictionary<CatQuest.Data.PortalID,PortalTrigger> newValue) {
        if (hasPortalIndex) {
            throw new Entitas.EntitasException("Could not set PortalIndex!\n" + this + " already has an entity with PortalIndexComponent!",
                "You should check if the context already has a portalIndexEntity before setting it or use context.ReplacePortalIndex().");
        }
        var entity = CreateEntity();
        entity.AddPortalIndex(newValue);
        return entity;
    }

    /// <summary>
    /// Replaces the whole dictionary reference rather than merging entries into the old one.
    /// </summary>
    public void ReplacePortalIndex(System.Collections.Generic.Dictionary<CatQuest.Data.PortalID,PortalTrigger> newValue) {
        var entity = portalIndexEntity;
        if (entity == null) {
            entity = SetPortalIndex(newValue);
        } else {
            entity.ReplacePortalIndex(newValue);
        }
    }

    public void RemovePortalIndex() {
        portalIndexEntity.Destroy();
    }

    public GameStateEntity returningToTitleEntity { get { return GetGroup(GameStateMatcher.ReturningToTitle).GetSingleEntity(); } }

    /// <summary>
    /// Same toggle for the ReturningToTitle marker: setting false destroys its entity, and setting
    /// true creates one only if none exists.
    /// </summary>
    public bool isReturningToTitle {
        get { return returningToTitleEntity != null; }
        set {
            var entity = returningToTitleEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isReturningToTitle = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Lookup for the entity holding the RoyalArtsFlags value.
    /// </summary>
    public GameStateEntity royalArtsFlagsEntity { get { return GetGroup(GameStateMatcher.RoyalArtsFlags).GetSingleEntity(); } }
    public RoyalArtsFlagsComponent royalArtsFlags { get { return royalArtsFlagsEntity.royalArtsFlags; } }
    public bool hasRoyalArtsFlags { get { return royalArtsFlagsEntity != null; } }

    /// <summary>
    /// Adds the RoyalArtsFlags value on a new entity; throws when it is already present.
    /// </summary>
    public GameStateEntity SetRoyalArtsFlags(RoyalArtsFlags newValue) {
        if (hasRoyalArtsFlags) {
            throw new Entitas.EntitasException("Could not set RoyalArtsFlags!\n" + this + " already has an entity with RoyalArtsFlagsComponent!",
                "You should check if the context already has a royalArtsFlagsEntity before setting it or use context.ReplaceRoyalArtsFlags().");
        }
        var entity = CreateEntity();
        entity.AddRoyalArtsFlags(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the full RoyalArtsFlags value, or creates it on first use.
    /// </summary>
    public void ReplaceRoyalArtsFlags(RoyalArtsFlags newValue) {
        var entity = royalArtsFlagsEntity;
        if (entity == null) {
            entity = SetRoyalArtsFlags(newValue);
        } else {
            entity.ReplaceRoyalArtsFlags(newValue);
        }
    }

    public void RemoveRoyalArtsFlags() {
        royalArtsFlagsEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the SavedGame object.
    /// </summary>
    public GameStateEntity savedGameEntity { get { return GetGroup(GameStateMatcher.SavedGame).GetSingleEntity(); } }
    public SavedGameComponent savedGame { get { return savedGameEntity.savedGame; } }
    public bool hasSavedGame { get { return savedGameEntity != null; } }

    /// <summary>
    /// Stores the SavedGame on a new entity; a second Set throws, so reloads should use
    /// ReplaceSavedGame.
    /// </summary>
    public GameStateEntity SetSavedGame(SavedGame newValue) {
        if (hasSavedGame) {
            throw new Entitas.EntitasException("Could not set SavedGame!\n" + this + " already has an entity with SavedGameComponent!",
                "You should check if the context already has a savedGameEntity before setting it or use context.ReplaceSavedGame().");
        }
        var entity = CreateEntity();
        entity.AddSavedGame(newValue);
        return entity;
    }

    /// <summary>
    /// Creates or replaces the SavedGame while keeping one holding entity.
    /// </summary>
    public void ReplaceSavedGame(SavedGame newValue) {
        var entity = savedGameEntity;
        if (entity == null) {
            entity = SetSavedGame(newValue);
        } else {
            entity.ReplaceSavedGame(newValue);
        }
    }

    public void RemoveSavedGame() {
        savedGameEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the list of attained spells.
    /// </summary>
    public GameStateEntity spellsAttainedListEntity { get { return GetGroup(GameStateMatcher.SpellsAttainedList).GetSingleEntity(); } }
    public SpellsAttainedListComponent spellsAttainedList { get { return spellsAttainedListEntity.spellsAttainedList; } }
    public bool hasSpellsAttainedList { get { return spellsAttainedListEntity != null; } }

    /// <summary>
    /// Adds the SpellAttained list on a new entity; it is separate from the equipped-spell arrays.
    /// </summary>
    public GameStateEntity SetSpellsAttainedList(System.Collections.Generic.List<SpellAttained> newValue) {
        if (hasSpellsAttainedList) {
            throw new Entitas.EntitasException("Could not set SpellsAttainedList!\n" + this + " already has an entity with SpellsAttainedListComponent!",
                "You should check if the context already has a spellsAttainedListEntity before setting it or use context.ReplaceSpellsAttainedList().");
        }
        var entity = CreateEntity();
        entity.AddSpellsAttainedList(newValue);
        return entity;
    }

    /// <summary>
    /// Swaps in the full attained-spell list; new spells are not appended to the old list here.
    /// </summary>
    public void ReplaceSpellsAttainedList(System.Collections.Generic.List<SpellAttained> newValue) {
        var entity = spellsAttainedListEntity;
        if (entity == null) {
            entity = SetSpellsAttainedList(newValue);
        } else {
            entity.ReplaceSpellsAttainedList(newValue);
        }
    }

    /// <summary>
    /// Destroys the attained-spell entity, and throws when hasSpellsAttainedList is false.
    /// </summary>
    public void RemoveSpellsAttainedList() {
        spellsAttainedListEntity.Destroy();
    }
}

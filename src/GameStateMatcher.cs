/// <summary>
/// Matchers of the GameState context. Each single-component matcher is built on first read and
/// cached.
/// </summary>
public sealed class GameStateMatcher {

    /// <summary>
    /// Builds a matcher that requires every listed index, forwarding straight to the Entitas
    /// Matcher for GameStateEntity. For example, AllOf(GameStateComponentsLookup.Gold,
    /// GameStateComponentsLookup.Level) passes 32 and 40. Unlike the properties below, nothing is
    /// cached here and componentNames is not assigned.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameStateEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameStateEntity>.AllOf(indices);
    }

    /// <summary>
    /// Overload that combines existing matchers, such as GameStateMatcher.Gold and
    /// GameStateMatcher.Level, into one all-of matcher. The merging of their indices is done inside
    /// Entitas, not in this class.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameStateEntity> AllOf(params Entitas.IMatcher<GameStateEntity>[] matchers) {
        return Entitas.Matcher<GameStateEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of counterpart of the index overload: an entity matches when it holds at least one
    /// listed index. So AnyOf(GameStateComponentsLookup.Gold, GameStateComponentsLookup.Experience)
    /// matches an entity that holds only index 32.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameStateEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameStateEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of counterpart taking matchers. Like the other three factory methods, it adds no caching
    /// and no component names of its own, so each call hands back whatever Entitas builds.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameStateEntity> AnyOf(params Entitas.IMatcher<GameStateEntity>[] matchers) {
        return Entitas.Matcher<GameStateEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Cache for the Checkpoint matcher. It stays null until the property below is first read, and
    /// nothing in this class sets it back to null afterwards.
    /// </summary>
    static Entitas.IMatcher<GameStateEntity> _matcherCheckpoint;

    /// <summary>
    /// Returns a matcher for entities holding component index 0. The first read builds it, and
    /// later reads return that same instance, so every caller shares one object instead of
    /// allocating a new matcher each time.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Checkpoint {
        get {
            // A null field means the matcher has not been built yet. After the first build
            // completes and the field is assigned, this branch is skipped on every later read.
            if (_matcherCheckpoint == null) {
                // The cast to the concrete Entitas Matcher type gives access to componentNames,
                // which the next line sets. The single index passed is 0, taken from the lookup
                // class so the number is defined in one place.
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Checkpoint);
                // Attaches the lookup's name array so the matcher can show index 0 as "Checkpoint"
                // rather than as a bare number.
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                // The field is assigned only after the names are attached, so once the cache is
                // non-null it already holds a fully set-up matcher.
                _matcherCheckpoint = matcher;
            }

            // On every read after the first, this is the only line that runs in the getter.
            return _matcherCheckpoint;
        }
    }

    /// <summary>
    /// Each matcher has its own cache field like this one. Reading one property never fills any
    /// other field.
    /// </summary>
    static Entitas.IMatcher<GameStateEntity> _matcherChestID;

    /// <summary>
    /// Matches entities holding index 1. Reading ChestID builds only this matcher and leaves every
    /// other cache null until its own property is read.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ChestID {
        get {
            if (_matcherChestID == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ChestID);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherChestID = matcher;
            }

            return _matcherChestID;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherChestsCollected;

    /// <summary>
    /// Index 2, built by the same null-check, cast, name-attach and store sequence as Checkpoint.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ChestsCollected {
        get {
            if (_matcherChestsCollected == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ChestsCollected);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherChestsCollected = matcher;
            }

            return _matcherChestsCollected;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherCurrentQuest;

    /// <summary>
    /// Index 3. An entity holding only CurrentQuestListener at 4 does not match, because this
    /// all-of matcher checks only index 3.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> CurrentQuest {
        get {
            if (_matcherCurrentQuest == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.CurrentQuest);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherCurrentQuest = matcher;
            }

            return _matcherCurrentQuest;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherCurrentQuestListener;

    /// <summary>
    /// Index 4, paired by name with CurrentQuest. To require both on one entity, pass both
    /// matchers, or indices 3 and 4, to AllOf.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> CurrentQuestListener {
        get {
            if (_matcherCurrentQuestListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.CurrentQuestListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherCurrentQuestListener = matcher;
            }

            return _matcherCurrentQuestListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherDestroyed;

    /// <summary>
    /// Index 5. GameStateDestroyedListener at 30 is a separate component, so this matcher neither
    /// requires nor covers it.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Destroyed);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherDungeonsCleared;

    /// <summary>
    /// Index 6. It is built once and then returned by reference on every later read.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> DungeonsCleared {
        get {
            if (_matcherDungeonsCleared == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.DungeonsCleared);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherDungeonsCleared = matcher;
            }

            return _matcherDungeonsCleared;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEntryPortal;

    /// <summary>
    /// Index 7. ExitPortal has its own matcher at 19, so an entity holding both is matched by each
    /// of them independently.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EntryPortal {
        get {
            if (_matcherEntryPortal == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EntryPortal);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEntryPortal = matcher;
            }

            return _matcherEntryPortal;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEnvironment;

    /// <summary>
    /// Index 8. Combine it with EnvironmentListener at 9 through AllOf to find entities that hold
    /// both.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Environment {
        get {
            if (_matcherEnvironment == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Environment);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEnvironment = matcher;
            }

            return _matcherEnvironment;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEnvironmentListener;

    /// <summary>
    /// Index 9. The names array attached on the first build lets this matcher show
    /// "EnvironmentListener" rather than 9.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EnvironmentListener {
        get {
            if (_matcherEnvironmentListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EnvironmentListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEnvironmentListener = matcher;
            }

            return _matcherEnvironmentListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquipment;

    /// <summary>
    /// Index 10. The Equip-named matchers that follow use separate indices 11 to 18, so each one
    /// tests for a single exact component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Equipment {
        get {
            if (_matcherEquipment == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Equipment);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipment = matcher;
            }

            return _matcherEquipment;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquipmentItemData;

    /// <summary>
    /// Index 11. ItemData at 37 is a different index, so an entity holding only that component does
    /// not match here.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipmentItemData {
        get {
            if (_matcherEquipmentItemData == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipmentItemData);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipmentItemData = matcher;
            }

            return _matcherEquipmentItemData;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquipmentList;

    /// <summary>
    /// Index 12. Nothing is allocated for this matcher until something reads the property.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipmentList {
        get {
            if (_matcherEquipmentList == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipmentList);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipmentList = matcher;
            }

            return _matcherEquipmentList;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquipmentPartType;

    /// <summary>
    /// Index 13. The cached matcher is the object returned to every caller, so all readers share
    /// it.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipmentPartType {
        get {
            if (_matcherEquipmentPartType == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipmentPartType);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipmentPartType = matcher;
            }

            return _matcherEquipmentPartType;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquipOwner;

    /// <summary>
    /// Index 14. It comes after EquipmentPartType at 13, even though "EquipO" would sort before
    /// "Equipm" by plain character code.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipOwner {
        get {
            if (_matcherEquipOwner == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipOwner);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipOwner = matcher;
            }

            return _matcherEquipOwner;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquippedItems;

    /// <summary>
    /// Index 15. Its listener counterpart is the next matcher, at 16.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedItems {
        get {
            if (_matcherEquippedItems == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedItems);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedItems = matcher;
            }

            return _matcherEquippedItems;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquippedItemsListener;

    /// <summary>
    /// Index 16. To find entities that have both this and EquippedItems, use AllOf with indices 15
    /// and 16, or with both matchers.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedItemsListener {
        get {
            if (_matcherEquippedItemsListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedItemsListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedItemsListener = matcher;
            }

            return _matcherEquippedItemsListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquippedSpells;

    /// <summary>
    /// Index 17. This is distinct from SpellSlot at 67 and SpellsAttainedList at 64, which each
    /// have their own matcher further down.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedSpells {
        get {
            if (_matcherEquippedSpells == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedSpells);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedSpells = matcher;
            }

            return _matcherEquippedSpells;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherEquippedSpellsListener;

    /// <summary>
    /// Index 18, built along the same path, with the field assigned only after componentNames is
    /// set.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedSpellsListener {
        get {
            if (_matcherEquippedSpellsListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedSpellsListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedSpellsListener = matcher;
            }

            return _matcherEquippedSpellsListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherExitPortal;

    /// <summary>
    /// Index 19, the counterpart by name of EntryPortal at 7.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ExitPortal {
        get {
            if (_matcherExitPortal == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ExitPortal);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherExitPortal = matcher;
            }

            return _matcherExitPortal;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherExperience;

    /// <summary>
    /// Index 20. AnyOf(Experience, Level) would match entities holding 20, 40 or both.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Experience {
        get {
            if (_matcherExperience == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Experience);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherExperience = matcher;
            }

            return _matcherExperience;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherExperienceListener;

    /// <summary>
    /// Index 21, directly after Experience, and built independently of it.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ExperienceListener {
        get {
            if (_matcherExperienceListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ExperienceListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherExperienceListener = matcher;
            }

            return _matcherExperienceListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherFlying;

    /// <summary>
    /// Index 22. The returned object is an IMatcher, so it can be passed directly to the
    /// matcher-taking AllOf and AnyOf overloads above.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Flying {
        get {
            if (_matcherFlying == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Flying);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherFlying = matcher;
            }

            return _matcherFlying;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherFriendlyReviveEffect;

    /// <summary>
    /// Index 23. It is built only on its first read.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> FriendlyReviveEffect {
        get {
            if (_matcherFriendlyReviveEffect == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.FriendlyReviveEffect);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherFriendlyReviveEffect = matcher;
            }

            return _matcherFriendlyReviveEffect;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameDifficulty;

    /// <summary>
    /// Index 24. The first read finds a null field and builds the matcher; later reads go straight
    /// to the return.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameDifficulty {
        get {
            if (_matcherGameDifficulty == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameDifficulty);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameDifficulty = matcher;
            }

            return _matcherGameDifficulty;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameMode;

    /// <summary>
    /// Index 25. Its listener is GameModeListener at 26.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameMode {
        get {
            if (_matcherGameMode == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameMode);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameMode = matcher;
            }

            return _matcherGameMode;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameModeListener;

    /// <summary>
    /// Index 26. This matcher checks only that one index, so it does not require GameMode.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameModeListener {
        get {
            if (_matcherGameModeListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameModeListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameModeListener = matcher;
            }

            return _matcherGameModeListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameOver;

    /// <summary>
    /// Index 27. GameOverListener follows at 28.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameOver {
        get {
            if (_matcherGameOver == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameOver);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameOver = matcher;
            }

            return _matcherGameOver;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameOverListener;

    /// <summary>
    /// Index 28. It receives the same names array as every other matcher in this class.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameOverListener {
        get {
            if (_matcherGameOverListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameOverListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameOverListener = matcher;
            }

            return _matcherGameOverListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameStateCommand;

    /// <summary>
    /// Index 29. Like the other Command entries (InventoryCommand 34, KeyCommand 38, PauseCommand
    /// 52), it is a plain single-index matcher here.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameStateCommand {
        get {
            if (_matcherGameStateCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameStateCommand = matcher;
            }

            return _matcherGameStateCommand;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameStateDestroyedListener;

    /// <summary>
    /// Index 30. Because it is not tied to Destroyed at 5, AllOf with 5 and 30 is needed to require
    /// both.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameStateDestroyedListener {
        get {
            if (_matcherGameStateDestroyedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateDestroyedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameStateDestroyedListener = matcher;
            }

            return _matcherGameStateDestroyedListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGameStateFlags;

    /// <summary>
    /// Index 31. MewGameFlags at 43 and RoyalArtsFlags at 60 are different indices with their own
    /// matchers.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameStateFlags {
        get {
            if (_matcherGameStateFlags == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateFlags);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameStateFlags = matcher;
            }

            return _matcherGameStateFlags;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGold;

    /// <summary>
    /// Index 32. For example, AllOf(GameStateMatcher.Gold, GameStateMatcher.GoldListener) requires
    /// indices 32 and 33 together.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Gold {
        get {
            if (_matcherGold == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Gold);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGold = matcher;
            }

            return _matcherGold;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherGoldListener;

    /// <summary>
    /// Index 33. It is assigned to its field only after the names are attached.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GoldListener {
        get {
            if (_matcherGoldListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GoldListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGoldListener = matcher;
            }

            return _matcherGoldListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherInventoryCommand;

    /// <summary>
    /// Index 34, one below Inventory at 35.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> InventoryCommand {
        get {
            if (_matcherInventoryCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.InventoryCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherInventoryCommand = matcher;
            }

            return _matcherInventoryCommand;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherInventory;

    /// <summary>
    /// Index 35. InventoryLevel at 36 is separate, so this matcher does not require a level
    /// component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Inventory {
        get {
            if (_matcherInventory == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Inventory);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherInventory = matcher;
            }

            return _matcherInventory;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherInventoryLevel;

    /// <summary>
    /// Index 36. NewGamePlusLevel at 46 and Level at 40 are each separate matchers.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> InventoryLevel {
        get {
            if (_matcherInventoryLevel == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.InventoryLevel);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherInventoryLevel = matcher;
            }

            return _matcherInventoryLevel;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherItemData;

    /// <summary>
    /// Index 37, distinct from EquipmentItemData at 11.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ItemData {
        get {
            if (_matcherItemData == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ItemData);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherItemData = matcher;
            }

            return _matcherItemData;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherKeyCommand;

    /// <summary>
    /// Index 38. KeyID at 39 is the next entry.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> KeyCommand {
        get {
            if (_matcherKeyCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.KeyCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherKeyCommand = matcher;
            }

            return _matcherKeyCommand;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherKeyID;

    /// <summary>
    /// Index 39. ChestID at 1 and PortalID at 57 are separate indices with their own matchers.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> KeyID {
        get {
            if (_matcherKeyID == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.KeyID);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherKeyID = matcher;
            }

            return _matcherKeyID;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherLevel;

    /// <summary>
    /// Index 40. LevelListener follows at 41.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Level {
        get {
            if (_matcherLevel == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Level);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherLevel = matcher;
            }

            return _matcherLevel;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherLevelListener;

    /// <summary>
    /// Index 41, cached in its own field independently of Level.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> LevelListener {
        get {
            if (_matcherLevelListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.LevelListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherLevelListener = matcher;
            }

            return _matcherLevelListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherMewGame;

    /// <summary>
    /// Index 42. MewGameFlags at 43 and MewGameInfo at 44 follow.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> MewGame {
        get {
            if (_matcherMewGame == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.MewGame);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherMewGame = matcher;
            }

            return _matcherMewGame;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherMewGameFlags;

    /// <summary>
    /// Index 43. It is built lazily, like the rest.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> MewGameFlags {
        get {
            if (_matcherMewGameFlags == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.MewGameFlags);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherMewGameFlags = matcher;
            }

            return _matcherMewGameFlags;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherMewGameInfo;

    /// <summary>
    /// Index 44. It does not imply MewGame at 42.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> MewGameInfo {
        get {
            if (_matcherMewGameInfo == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.MewGameInfo);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherMewGameInfo = matcher;
            }

            return _matcherMewGameInfo;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherNewGamePlus;

    /// <summary>
    /// Index 45. NewGamePlusLevel is at 46.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> NewGamePlus {
        get {
            if (_matcherNewGamePlus == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.NewGamePlus);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherNewGamePlus = matcher;
            }

            return _matcherNewGamePlus;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherNewGamePlusLevel;

    /// <summary>
    /// Index 46, a single-index all-of matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> NewGamePlusLevel {
        get {
            if (_matcherNewGamePlusLevel == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.NewGamePlusLevel);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherNewGamePlusLevel = matcher;
            }

            return _matcherNewGamePlusLevel;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherNextQuest;

    /// <summary>
    /// Index 47, different from CurrentQuest at 3.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> NextQuest {
        get {
            if (_matcherNextQuest == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.NextQuest);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherNextQuest = matcher;
            }

            return _matcherNextQuest;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherNextQuestListener;

    /// <summary>
    /// Index 48. Its named counterpart NextQuest is at 47.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> NextQuestListener {
        get {
            if (_matcherNextQuestListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.NextQuestListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherNextQuestListener = matcher;
            }

            return _matcherNextQuestListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherObtained;

    /// <summary>
    /// Index 49. Two listener entries follow it: ObtainedListener at 50 and ObtainedRemovedListener
    /// at 51.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Obtained {
        get {
            if (_matcherObtained == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Obtained);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherObtained = matcher;
            }

            return _matcherObtained;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherObtainedListener;

    /// <summary>
    /// Index 50. It checks only this index, not Obtained.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ObtainedListener {
        get {
            if (_matcherObtainedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ObtainedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherObtainedListener = matcher;
            }

            return _matcherObtainedListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherObtainedRemovedListener;

    /// <summary>
    /// Index 51, distinct from ObtainedListener at 50, so an entity holding only one of them
    /// matches only that one's matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ObtainedRemovedListener {
        get {
            if (_matcherObtainedRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ObtainedRemovedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherObtainedRemovedListener = matcher;
            }

            return _matcherObtainedRemovedListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPauseCommand;

    /// <summary>
    /// Index 52, placed before Pause at 53.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PauseCommand {
        get {
            if (_matcherPauseCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PauseCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPauseCommand = matcher;
            }

            return _matcherPauseCommand;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPause;

    /// <summary>
    /// Index 53. It does not require PauseCommand at 52.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Pause {
        get {
            if (_matcherPause == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Pause);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPause = matcher;
            }

            return _matcherPause;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPendingSave;

    /// <summary>
    /// Index 54, separate from SavedGame at 61.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PendingSave {
        get {
            if (_matcherPendingSave == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PendingSave);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPendingSave = matcher;
            }

            return _matcherPendingSave;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPlayer1Cat;

    /// <summary>
    /// Index 55. Player1CatListener follows at 56.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Player1Cat {
        get {
            if (_matcherPlayer1Cat == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Player1Cat);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPlayer1Cat = matcher;
            }

            return _matcherPlayer1Cat;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPlayer1CatListener;

    /// <summary>
    /// Index 56, built the same way as its named counterpart.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Player1CatListener {
        get {
            if (_matcherPlayer1CatListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Player1CatListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPlayer1CatListener = matcher;
            }

            return _matcherPlayer1CatListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPortalID;

    /// <summary>
    /// Index 57. PortalIndex at 58 has its own matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PortalID {
        get {
            if (_matcherPortalID == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PortalID);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPortalID = matcher;
            }

            return _matcherPortalID;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherPortalIndex;

    /// <summary>
    /// Index 58, distinct from PortalID at 57.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PortalIndex {
        get {
            if (_matcherPortalIndex == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PortalIndex);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPortalIndex = matcher;
            }

            return _matcherPortalIndex;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherReturningToTitle;

    /// <summary>
    /// Index 59, a single-index matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ReturningToTitle {
        get {
            if (_matcherReturningToTitle == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ReturningToTitle);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherReturningToTitle = matcher;
            }

            return _matcherReturningToTitle;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherRoyalArtsFlags;

    /// <summary>
    /// Index 60, separate from GameStateFlags at 31 and MewGameFlags at 43.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> RoyalArtsFlags {
        get {
            if (_matcherRoyalArtsFlags == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.RoyalArtsFlags);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherRoyalArtsFlags = matcher;
            }

            return _matcherRoyalArtsFlags;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSavedGame;

    /// <summary>
    /// Index 61. PendingSave at 54 is a different index.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SavedGame {
        get {
            if (_matcherSavedGame == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SavedGame);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSavedGame = matcher;
            }

            return _matcherSavedGame;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSpellAttained;

    /// <summary>
    /// Index 62. SpellsAttainedList at 64 is a different component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellAttained {
        get {
            if (_matcherSpellAttained == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellAttained);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellAttained = matcher;
            }

            return _matcherSpellAttained;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSpellData;

    /// <summary>
    /// Index 63, distinct from ItemData at 37.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellData {
        get {
            if (_matcherSpellData == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellData);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellData = matcher;
            }

            return _matcherSpellData;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSpellsAttainedList;

    /// <summary>
    /// Index 64. Two listener entries follow, at 65 and 66.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellsAttainedList {
        get {
            if (_matcherSpellsAttainedList == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellsAttainedList);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellsAttainedList = matcher;
            }

            return _matcherSpellsAttainedList;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSpellsAttainedListListener;

    /// <summary>
    /// Index 65, the first of the two SpellsAttainedList listener entries.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellsAttainedListListener {
        get {
            if (_matcherSpellsAttainedListListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellsAttainedListListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellsAttainedListListener = matcher;
            }

            return _matcherSpellsAttainedListListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSpellsAttainedListRemovedListener;

    /// <summary>
    /// Index 66, distinct from SpellsAttainedListListener at 65.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellsAttainedListRemovedListener {
        get {
            if (_matcherSpellsAttainedListRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellsAttainedListRemovedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellsAttainedListRemovedListener = matcher;
            }

            return _matcherSpellsAttainedListRemovedListener;
        }
    }

    static Entitas.IMatcher<GameStateEntity> _matcherSpellSlot;

    /// <summary>
    /// Index 67, the last index, equal to TotalComponents - 1. A matcher for a newly added
    /// component would take this same field-plus-getter shape with its own lookup constant.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellSlot {
        get {
            if (_matcherSpellSlot == null) {
                // The lookup constant passed here is 67. If a constant were renumbered, every
                // cached matcher built from it would follow without change here.
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellSlot);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                // As in every getter here, the store comes after the names are set.
                _matcherSpellSlot = matcher;
            }

            // After the first read, this returns the stored instance without rebuilding it.
            return _matcherSpellSlot;
        }
    }
}

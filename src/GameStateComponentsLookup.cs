/// <summary>
/// Component indices of the GameState context. Each index is the position of its component in both
/// arrays below, and equals the literal index that GameStateEntity uses for that component.
/// </summary>
public static class GameStateComponentsLookup {

    /// <summary>
    /// Each constant is a slot number for a component of a GameStateEntity. Checkpoint at 0 is the
    /// first slot, and the values run without gaps up to 67, so every number from 0 to
    /// TotalComponents - 1 names exactly one component and no two names share a slot.
    /// </summary>
    public const int Checkpoint = 0;
    public const int ChestID = 1;
    public const int ChestsCollected = 2;
    public const int CurrentQuest = 3;
    /// <summary>
    /// A name ending in Listener often sits at the index just after the component it is named for,
    /// as with CurrentQuest 3 and CurrentQuestListener 4. Environment 8/9, Gold 32/33 and Level
    /// 40/41 follow the same pairing.
    /// </summary>
    public const int CurrentQuestListener = 4;
    public const int Destroyed = 5;
    public const int DungeonsCleared = 6;
    public const int EntryPortal = 7;
    public const int Environment = 8;
    public const int EnvironmentListener = 9;
    public const int Equipment = 10;
    public const int EquipmentItemData = 11;
    public const int EquipmentList = 12;
    public const int EquipmentPartType = 13;
    public const int EquipOwner = 14;
    public const int EquippedItems = 15;
    public const int EquippedItemsListener = 16;
    public const int EquippedSpells = 17;
    public const int EquippedSpellsListener = 18;
    public const int ExitPortal = 19;
    public const int Experience = 20;
    public const int ExperienceListener = 21;
    /// <summary>
    /// FriendlyReviveEffect at 23 keeps the sequence unbroken between Flying at 22 and
    /// GameDifficulty at 24. Removing any entry would shift nothing automatically, so every later
    /// value, and the array positions that must match them, would have to be renumbered by hand.
    /// </summary>
    public const int Flying = 22;
    public const int FriendlyReviveEffect = 23;
    public const int GameDifficulty = 24;
    public const int GameMode = 25;
    public const int GameModeListener = 26;
    public const int GameOver = 27;
    public const int GameOverListener = 28;
    public const int GameStateCommand = 29;
    /// <summary>
    /// GameStateDestroyedListener at 30 is not next to Destroyed at 5. The Listener-after-component
    /// pairing is therefore a pattern seen in most entries, not a rule to rely on when looking up
    /// an index.
    /// </summary>
    public const int GameStateDestroyedListener = 30;
    public const int GameStateFlags = 31;
    public const int Gold = 32;
    public const int GoldListener = 33;
    public const int InventoryCommand = 34;
    /// <summary>
    /// The order is not plain alphabetical. InventoryCommand takes 34 ahead of Inventory at 35, and
    /// PauseCommand 52 likewise comes before Pause 53, so find an entry by its value rather than by
    /// where its name would sort.
    /// </summary>
    public const int Inventory = 35;
    public const int InventoryLevel = 36;
    public const int ItemData = 37;
    public const int KeyCommand = 38;
    public const int KeyID = 39;
    public const int Level = 40;
    public const int LevelListener = 41;
    public const int MewGame = 42;
    public const int MewGameFlags = 43;
    public const int MewGameInfo = 44;
    public const int NewGamePlus = 45;
    public const int NewGamePlusLevel = 46;
    public const int NextQuest = 47;
    public const int NextQuestListener = 48;
    public const int Obtained = 49;
    public const int ObtainedListener = 50;
    public const int ObtainedRemovedListener = 51;
    public const int PauseCommand = 52;
    public const int Pause = 53;
    /// <summary>
    /// PendingSave at 54 and SavedGame at 61 are separate slots. An entity can hold either, both or
    /// neither, and each has its own matcher in GameStateMatcher.
    /// </summary>
    public const int PendingSave = 54;
    public const int Player1Cat = 55;
    public const int Player1CatListener = 56;
    public const int PortalID = 57;
    public const int PortalIndex = 58;
    public const int ReturningToTitle = 59;
    public const int RoyalArtsFlags = 60;
    public const int SavedGame = 61;
    public const int SpellAttained = 62;
    public const int SpellData = 63;
    public const int SpellsAttainedList = 64;
    public const int SpellsAttainedListListener = 65;
    public const int SpellsAttainedListRemovedListener = 66;
    /// <summary>
    /// SpellSlot at 67 is the highest index. A new component needs an unused index, its name and
    /// type placed at that same position in both arrays below, and TotalComponents raised so that
    /// it stays one more than the highest index.
    /// </summary>
    public const int SpellSlot = 67;

    /// <summary>
    /// Must equal the array lengths and the component count passed to GameStateContext.
    /// </summary>
    public const int TotalComponents = 68;

    /// <summary>
    /// Display names indexed by component index, so componentNames[GameStateComponentsLookup.Gold]
    /// is "Gold" at position 32. Every single-component getter in GameStateMatcher hands this array
    /// to the matcher it builds. The readonly modifier fixes only the array reference, so its
    /// elements can still be assigned at runtime.
    /// </summary>
    public static readonly string[] componentNames = {
        "Checkpoint",
        "ChestID",
        "ChestsCollected",
        "CurrentQuest",
        "CurrentQuestListener",
        "Destroyed",
        "DungeonsCleared",
        "EntryPortal",
        "Environment",
        "EnvironmentListener",
        "Equipment",
        "EquipmentItemData",
        "EquipmentList",
        "EquipmentPartType",
        "EquipOwner",
        "EquippedItems",
        "EquippedItemsListener",
        "EquippedSpells",
        "EquippedSpellsListener",
        "ExitPortal",
        "Experience",
        "ExperienceListener",
        "Flying",
        "FriendlyReviveEffect",
        "GameDifficulty",
        "GameMode",
        "GameModeListener",
        "GameOver",
        "GameOverListener",
        "GameStateCommand",
        "GameStateDestroyedListener",
        "GameStateFlags",
        "Gold",
        "GoldListener",
        "InventoryCommand",
        "Inventory",
        "InventoryLevel",
        "ItemData",
        "KeyCommand",
        "KeyID",
        "Level",
        "LevelListener",
        "MewGame",
        "MewGameFlags",
        "MewGameInfo",
        "NewGamePlus",
        "NewGamePlusLevel",
        "NextQuest",
        "NextQuestListener",
        "Obtained",
        "ObtainedListener",
        "ObtainedRemovedListener",
        "PauseCommand",
        "Pause",
        "PendingSave",
        "Player1Cat",
        "Player1CatListener",
        "PortalID",
        "PortalIndex",
        "ReturningToTitle",
        "RoyalArtsFlags",
        "SavedGame",
        "SpellAttained",
        "SpellData",
        "SpellsAttainedList",
        "SpellsAttainedListListener",
        "SpellsAttainedListRemovedListener",
        "SpellSlot"
    };

    /// <summary>
    /// Runtime types indexed the same way as componentNames and the constants, so
    /// componentTypes[35] is typeof(CatQuest.InventoryComponent). Entries with and without the
    /// CatQuest namespace are mixed, so each qualifier names where that particular type is
    /// declared. The length here must also equal TotalComponents.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(CatQuest.CheckpointComponent),
        typeof(CatQuest.ChestIDComponent),
        typeof(CatQuest.ChestsCollectedComponent),
        typeof(CurrentQuestComponent),
        typeof(CurrentQuestListenerComponent),
        typeof(DestroyedComponent),
        typeof(DungeonsClearedComponent),
        typeof(CatQuest.EntryPortalComponent),
        typeof(EnvironmentComponent),
        typeof(EnvironmentListenerComponent),
        typeof(CatQuest.EquipmentComponent),
        typeof(CatQuest.EquipmentItemDataComponent),
        typeof(CatQuest.EquipmentListComponent),
        typeof(CatQuest.EquipmentPartTypeComponent),
        typeof(CatQuest.EquipOwnerComponent),
        typeof(CatQuest.EquippedItemsComponent),
        typeof(EquippedItemsListenerComponent),
        typeof(CatQuest.EquippedSpellsComponent),
        typeof(EquippedSpellsListenerComponent),
        typeof(CatQuest.ExitPortalComponent),
        typeof(CatQuest.ExperienceComponent),
        typeof(ExperienceListenerComponent),
        typeof(CatQuest.FlyingComponent),
        typeof(FriendlyReviveEffectComponent),
        typeof(GameDifficultyComponent),
        typeof(CatQuest.GameModeComponent),
        typeof(GameModeListenerComponent),
        typeof(CatQuest.GameOverComponent),
        typeof(GameOverListenerComponent),
        typeof(GameStateCommandComponent),
        typeof(GameStateDestroyedListenerComponent),
        typeof(GameStateFlagsComponent),
        typeof(GoldComponent),
        typeof(GoldListenerComponent),
        typeof(InventoryCommandComponent),
        typeof(CatQuest.InventoryComponent),
        typeof(CatQuest.InventoryLevelComponent),
        typeof(CatQuest.ItemDataComponent),
        typeof(KeyCommandComponent),
        typeof(CatQuest.KeyIDComponent),
        typeof(CatQuest.LevelComponent),
        typeof(LevelListenerComponent),
        typeof(CatQuest.MewGameComponent),
        typeof(MewGameFlagsComponent),
        typeof(CatQuest.MewGameInfoComponent),
        typeof(CatQuest.NewGamePlusComponent),
        typeof(CatQuest.NewGamePlusLevelComponent),
        typeof(NextQuestComponent),
        typeof(NextQuestListenerComponent),
        typeof(CatQuest.ObtainedComponent),
        typeof(ObtainedListenerComponent),
        typeof(ObtainedRemovedListenerComponent),
        typeof(CatQuest.PauseCommandComponent),
        typeof(CatQuest.PauseComponent),
        typeof(PendingSaveComponent),
        typeof(CatQuest.Player1CatComponent),
        typeof(Player1CatListenerComponent),
        typeof(CatQuest.PortalIDComponent),
        typeof(CatQuest.PortalIndexComponent),
        typeof(CatQuest.ReturningToTitleComponent),
        typeof(RoyalArtsFlagsComponent),
        typeof(CatQuest.SavedGameComponent),
        typeof(CatQuest.SpellAttainedComponent),
        typeof(SpellDataComponent),
        typeof(CatQuest.SpellsAttainedListComponent),
        typeof(SpellsAttainedListListenerComponent),
        typeof(SpellsAttainedListRemovedListenerComponent),
        typeof(CatQuest.SpellSlotComponent)
    };
}

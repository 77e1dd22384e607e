/*
 * Gathers the game's fixed lookup values into nested static classes so that other code can
 * reference them by member instead of repeating raw strings and numbers. Physics layers, sorting
 * layers, animator parameters and PlayMaker events are resolved from their names through Unity and
 * PlayMaker calls when each nested class is first used. Plain strings, save-file names and numeric
 * limits sit beside them. A renamed layer, animator parameter or event must be renamed here too,
 * or the lookup will no longer match.
 */
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// NOTE:
/// Declaring constant fields in .cs file is always safer than setting an init-only property in the Editor.
/// Because if you accidentally delete or mess up the setting(s), the constant might be set to the default value (0 or null).
/// And changing the default layer assignment / string label / path etc may lead to serious bug.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Layer indices are for comparing against a single GameObject's layer. Unity's NameToLayer
    /// returns -1 for a name that is not defined in the project's layer settings.
    /// </summary>
    public static class Layer
    {
        /// <summary>
        /// These values come from runtime calls, so they are initialized static fields rather than
        /// const.
        /// </summary>
        public static int Mover = UnityEngine.LayerMask.NameToLayer("Mover");
        public static int PlayerMover = UnityEngine.LayerMask.NameToLayer("PlayerMover");
        public static int Trigger = UnityEngine.LayerMask.NameToLayer("Trigger");
        public static int LandBoundary = UnityEngine.LayerMask.NameToLayer("LandBoundary");
        public static int Obstacle = UnityEngine.LayerMask.NameToLayer("Obstacle");
        public static int CameraBounds = UnityEngine.LayerMask.NameToLayer("CameraBounds");
        public static int MonsterHitbox = UnityEngine.LayerMask.NameToLayer("MonsterHitbox");
        public static int PlayerHitbox = UnityEngine.LayerMask.NameToLayer("PlayerHitbox");
        public static int Interactable = UnityEngine.LayerMask.NameToLayer("Interactable");
        public static int Collector = UnityEngine.LayerMask.NameToLayer("Collector");
        public static int Collectible = UnityEngine.LayerMask.NameToLayer("Collectible");
        public static int Projectile = UnityEngine.LayerMask.NameToLayer("Projectile");
        public static int OverworldBoundary = UnityEngine.LayerMask.NameToLayer("OverworldBoundary");
        public static int NPCMover = UnityEngine.LayerMask.NameToLayer("NPCMover");
    }

    /// <summary>
    /// Bitmasks for physics queries, unlike the plain indices in Layer. GetMask sets one bit per
    /// named layer, so layer 8 alone gives 1 &lt;&lt; 8 = 256.
    /// </summary>
    public static class LayerMask
    {
        public static int LandBoundary = UnityEngine.LayerMask.GetMask("LandBoundary");
        public static int Obstacle = UnityEngine.LayerMask.GetMask("Obstacle");
        public static int MonsterHitbox = UnityEngine.LayerMask.GetMask("MonsterHitbox");
        public static int PlayerHitbox = UnityEngine.LayerMask.GetMask("PlayerHitbox");
        public static int CameraBounds = UnityEngine.LayerMask.GetMask("CameraBounds");
        public static int Grassland = UnityEngine.LayerMask.GetMask("Grassland");
        public static int Desert = UnityEngine.LayerMask.GetMask("Desert");
        /// <summary>
        /// Several names are combined into one mask, so a single query hits obstacles, movers and
        /// land boundaries together.
        /// </summary>
        public static int MonsterMovementObstacles = UnityEngine.LayerMask.GetMask("Obstacle", "Mover", "LandBoundary");
        public static int Trigger = UnityEngine.LayerMask.GetMask("Trigger");
        public static int Land = UnityEngine.LayerMask.GetMask("Land");
        public static int Clickable = UnityEngine.LayerMask.GetMask("Clickable");
        /// <summary>
        /// Includes OverworldBoundary, so the player stops at the overworld edge.
        /// </summary>
        public static int PlayerMovementBoundary = UnityEngine.LayerMask.GetMask("OverworldBoundary", "LandBoundary", "Obstacle");
        /// <summary>
        /// Same as PlayerMovementBoundary but without OverworldBoundary, so only land boundaries
        /// and obstacles still block.
        /// </summary>
        public static int PlayerMovementBoundaryWithWaterwalk = UnityEngine.LayerMask.GetMask("LandBoundary", "Obstacle");
    }

    /// <summary>
    /// NameToID returns an identifier for the sorting layer, not its draw order.
    /// </summary>
    public static class SortingLayer
    {
        public static int Default = UnityEngine.SortingLayer.NameToID("Default");
        public static int Terrain = UnityEngine.SortingLayer.NameToID("Terrain");
        public static int Water = UnityEngine.SortingLayer.NameToID("Water");
        public static int Road = UnityEngine.SortingLayer.NameToID("Road");
        public static int World = UnityEngine.SortingLayer.NameToID("World");
        public static int VFX = UnityEngine.SortingLayer.NameToID("VFX");
        public static int CombatText = UnityEngine.SortingLayer.NameToID("CombatText");
        public static int Clouds = UnityEngine.SortingLayer.NameToID("Clouds");
    }

    /// <summary>
    /// Hashing once here lets animator calls take an int instead of rehashing a string on each
    /// call.
    /// </summary>
    public static class AnimatorHash
    {
        public static int IdleState = Animator.StringToHash("Idle");
        public static int DieState = Animator.StringToHash("Die");
        /// <summary>
        /// Hashes the same string as DieState, so the two fields hold equal values. The trigger
        /// parameter and the state share the name "Die".
        /// </summary>
        public static int DieTrigger = Animator.StringToHash("Die");
        public static int WakeTrigger = Animator.StringToHash("Wake");
        public static int WakeState = Animator.StringToHash("Wake");
        public static int HitTrigger = Animator.StringToHash("Hit");
        public static int HitState = Animator.StringToHash("Hit");
        public static int AttackTrigger = Animator.StringToHash("Attack");
        public static int IsRunningParam = Animator.StringToHash("IsRunning");
        public static int IsFacingBackParam = Animator.StringToHash("Direction");
        public static int IsAttackingParam = Animator.StringToHash("IsAttacking");
        public static int IsRollingParam = Animator.StringToHash("IsRolling");
        public static int AttackSpeedMultiplierParam = Animator.StringToHash("AttackSpeedMultiplier");
        public static int MoveSpeedMultiplierParam = Animator.StringToHash("MoveSpeedMultiplier");
        public static int SwapTrigger = Animator.StringToHash("Swap");
        public static int SwapState = Animator.StringToHash("Swap");
        public static int TeleportState = Animator.StringToHash("Swap");
        public static int IsOnWaterParam = Animator.StringToHash("IsOnWater");
        public static int CanDashAttackParam = Animator.StringToHash("CanDashAttack");
    }

    /// <summary>
    /// Event names must exactly match the event names set up in the PlayMaker FSMs that send or
    /// listen for them.
    /// </summary>
    public static class FsmEvent
    {
        public static HutongGames.PlayMaker.FsmEvent SceneInitialized = HutongGames.PlayMaker.FsmEvent.GetFsmEvent("CQ2 SCENE INITIALIZED");
        public static HutongGames.PlayMaker.FsmEvent SceneReady = HutongGames.PlayMaker.FsmEvent.GetFsmEvent("CQ2 SCENE READY");
    }

    /// <summary>
    /// These are name keys and external link or identifier strings kept in one place.
    /// </summary>
    public static class Strings
    {
        public static readonly string GameEntity = "GameEntity";
        public static readonly string TargetTransform = "TargetTransform";
        public static readonly string AttackRange = "AttackRange";
        public static readonly string SensorRadius = "SensorRadius";
        /// <summary>
        /// A three-section custom numeric format for positive, negative and zero values. 5 becomes
        /// "+5", -3 becomes "-3", and 0 becomes "0".
        /// </summary>
        public static readonly string SignedValueStringFormat = "+#;-#;0";
        public static readonly string FacebookURL = "https://facebook.com/examplegame";
        public static readonly string TwitterURL = "https://twitter.com/examplestudio";
        public static readonly string YouTubeURL = "https://youtube.com/c/examplestudio";
        public static readonly string DiscordURL = "https://discord.gg/examplegame";
        public static readonly string AppStoreURLWriteReview = "https://apps.apple.com/app/id0000000000?action=write-review";
        public static readonly string MerchURL = "";
        public static readonly string CloudKitContainerIdentifier = "iCloud.com.examplestudio.examplegame";
    }

    /// <summary>
    /// File and folder names for saved data. The six save-file names line up with
    /// Caps.NumSaveFiles.
    /// </summary>
    public static class Paths
    {
        public static readonly string BasePath = "Cat Quest II";
        public static readonly string SavedSettings = "settings";
        public static readonly string SavedGame1 = "save_file1.dat";
        public static readonly string SavedGame2 = "save_file2.dat";
        public static readonly string SavedGame3 = "save_file3.dat";
        public static readonly string SavedGame4 = "save_file4.dat";
        public static readonly string SavedGame5 = "save_file5.dat";
        public static readonly string SavedGame6 = "save_file6.dat";
    }

    public static class Languages
    {
        public static readonly string English = "English";
    }

    /// <summary>
    /// Upper bounds for counts and levels. These are const, so their values are compiled into every
    /// place that uses them.
    /// </summary>
    public static class Caps
    {
        // Saved Games
        public const int NumSaveFiles = 6;

        // Levels
        public const int PlayerLevel = 999;
        /// <summary>
        /// Equipment shares the level cap of 999 used for the player, quests and dungeons. Spells
        /// stop at 10.
        /// </summary>
        public const int EquipmentLevel = 999;
        public const int SpellLevel = 10;
        public const int NewGamePlusLevels = 18;
        public const int QuestLevel = 999;
        public const int DungeonLevel = 999;
    }

    public static class Distances
    {
        /// <summary>
        /// A distance tolerance for treating two positions as equal, since exact float comparison
        /// after movement rarely matches.
        /// </summary>
        public const float CloseEnough = 0.01f;
    }

    public static class Durations
    {
        public const float QuestGiverFade = 0.3f;
        public const float UnitFadeIn = 0.3f;
        public const float UnitFadeOut = 0.3f;
        /// <summary>
        /// Forms a range with MaxMonsterRollCooldown. The minimum of 4.0 stays below the maximum of
        /// 8.0.
        /// </summary>
        public const float MinMonsterRollCooldown = 4.0f;
        public const float MaxMonsterRollCooldown = 8.0f;
    }

    /// <summary>
    /// Fixed totals of dungeons, side quests, equipment and royal arts, usable as denominators for
    /// completion counts.
    /// </summary>
    public static class Progression
    {
        public const int MaxDungeons = 73;
        public const int MaxSideQuests = 67;
        public const int MaxEquipment = 101;
        public const int MaxRoyalArts = 3;
    }

    public static class UI
    {
        /// <summary>
        /// A vertical offset of 100 applied to trackers.
        /// </summary>
        public const float TrackerYOffset = 100.0f;
    }
}

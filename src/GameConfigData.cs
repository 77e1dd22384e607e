/*
 * Holds the game's tuning values and asset references in one ScriptableObject asset, which is
 * created from the editor's Create menu and filled in through the inspector. Related settings are
 * grouped into nested [Serializable] classes. Each group is reached through a public field of the
 * outer class or of another group, for example config.weaponSettings.normalWeapon.dashChargeRange.
 * Unity stores those group instances inline inside this same asset, while GameObject,
 * RuntimeAnimatorController and other asset-typed fields hold links to separate assets. The only
 * method is one private null-check helper, so every value a caller reads comes from the saved
 * asset or from a field initializer.
 */
using System;
using BehaviorDesigner.Runtime;
using CatQuest;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// CreateAssetMenu adds the editor menu entry that creates new config assets, and fileName is only
/// the default name offered for a new asset.
/// </summary>
[Serializable]
[CreateAssetMenu(menuName = "CatQuest/Data/Config/Game",
    fileName = "Assets/CQ2/Data/Config/NewGameConfig")]
public class GameConfigData : ScriptableObject
{
    #region Camera Presets

    /// <summary>
    /// Holds one preset per device class. Nothing in this class chooses among them, so the code
    /// that reads cameraPresets decides which field applies to the current device.
    /// </summary>
    [Serializable]
    public class CameraPresets
    {
        public CameraPreset SmallMobileDevice;
        public CameraPreset LargeMobileDevice;
        public CameraPreset NXHandheld;
        public CameraPreset NXDocked;
        public CameraPreset Console;
        public CameraPreset iPhoneX;
        public CameraPreset UltraWide;
    }

    /// <summary>
    /// Only a mobile grid preset is stored, and no other platform has an entry here.
    /// </summary>
    [Serializable]
    public class WorldGridPresets
    {
        public WorldGridPreset mobileWorldGridPreset;
    }

    #endregion

    #region Camera Transition Settings

    [Serializable]
    public class CameraTransitions
    {
        public CameraTransitionData dungeon;
        public CameraTransitionData deathOfBossFadeIn;
        public CameraTransitionData deathOfBossFadeOut;
        public CameraTransitionData returnToTitle;
    }

    #endregion

    #region Prefabs

    /// <summary>
    /// Holds links to prefab assets. An unassigned slot compares equal to null when read, so
    /// spawning code sees nothing to instantiate for it.
    /// </summary>
    [Serializable]
    public class Prefabs
    {
        public GameObject unitViewController;
        public GameObject spellViewController;
        public GameObject spikeTrap;
        public GameObject spike;
        public GameObject caveChest;
        public GameObject gold;
        public GameObject exp;
        public GameObject worldButton;
        public GameObject reviveBar;
        public GameObject healthBar;
        public GameObject playerArrow;
        public GameObject reviveCircle;
        public GameObject attackTell;
        public GameObject combatText;
        public GameObject tracker;
        public GameObject fullscreenImagePanelPrefab;
    }

    #endregion

    #region Sounds

    /// <summary>
    /// These sounds are reached as config.sounds. The five elemental hit sounds match the five
    /// elemental hit effects in VFXDataReferences by element name.
    /// </summary>
    [Serializable]
    public class Sounds
    {
        public SoundData title;
        public SoundData environmentSpecificOverworld;
        public SoundData mainOverworld;
        public SoundData mainOverworldDesert;
        public SoundData overworldAmbience;
        public SoundData gameOver;
        public SoundData caveTransition;
        public SoundData spikeTrapActivate;
        public SoundData worldUIButtonPress;
        public SoundData noMana;
        public SoundData weakProjectileHit;
        public SoundData normalProjectileHit;
        public SoundData strongProjectileHit;
        public SoundData projectileHitObstacle;
        public SoundData chestChime;
        public SoundData getItem;
        public SoundData getItemEpic;
        public SoundData grasslandFootstep;
        public SoundData desertFootstep;
        public SoundData waterFootstep;
        public SoundData spaceFootstep;
        public SoundData skip;
        public SoundData bossGrowl;
        public SoundData arcaneElementalHit;
        public SoundData fireElementalHit;
        public SoundData iceElementalHit;
        public SoundData lightningElementalHit;
        public SoundData royalElementalHit;
    }

    #endregion

    #region Animations

    /// <summary>
    /// The two fade durations are plain floats with no range attribute, so any value, including
    /// zero or a negative one, is accepted.
    /// </summary>
    [Serializable]
    public class Animations
    {
        public float giantDeathFadeTime;
        public float giantBossDeathFadeTime;
    }

    #endregion

    #region Colors

    [Serializable]
    public class Colors
    {
        public ColorData catnapHealFlash;
        public ColorData noManaFlash;
        public ColorData revivingState;
        public ColorData normalHealFlash;
        public ColorData levelUpFlash;
    }

    #endregion

    #region Scenes

    [Serializable]
    public class Scenes
    {
        public SceneData mainOverworld;
        public SceneData title;
        public SceneData intro;
        public SceneData mainOverworldDemo;
        public SceneData restartMewGame;
    }

    #endregion Scenes

    #region VFX Data

    [Serializable]
    public class VFXDataReferences
    {
        public VFXData dragonDeath;
        public VFXData desertFootprint;
        public VFXData footstep;
        public VFXData waterFootstep;
        public VFXData arcaneElementalHitVFX;
        public VFXData lightningElementalHitVFX;
        public VFXData fireElementalHitVFX;
        public VFXData iceElementalHitVFX;
        public VFXData royalElementalHitVFX;
    }

    #endregion VFX Data

    #region Spell Data

    /// <summary>
    /// Three spells are referenced directly here. RoyalArtsSettings holds two more references of
    /// the same SpellData type.
    /// </summary>
    [Serializable]
    public class SpellDataReferences
    {
        public SpellData flamepurr;
        public SpellData freezepaw;
        public SpellData darkSmash;
    }

    #endregion

    #region Spell Equipment Tester

    [Serializable]
    public class SpellEquipmentTester
    {
        public UnitSkinData_Humanoid catNakedSkin;
        public UnitSkinData_Humanoid dogNakedSkin;
    }

    #endregion

    #region Equipment Animation

    /// <summary>
    /// Pairs one melee and one ranged item with their animator controllers. A third controller
    /// covers long melee weapons, which WeaponSettings.longWeapon also treats separately.
    /// </summary>
    [Serializable]
    public class EquipmentAnimation
    {
        public SimpleMeleeWeaponItemData meleeData;
        public SimpleRangedWeaponItemData rangedData;
        public RuntimeAnimatorController meleeAnimatorController;
        public RuntimeAnimatorController rangedAnimatorController;
        public RuntimeAnimatorController longWeaponMeleeAnimatorController;
    }

    #endregion

    #region Royal Arts Settings

    [Serializable]
    public class RoyalArtsSettings
    {
        public SpellData rollAttack;
        public SpellData royalSmash;
        public float royalSmashHitChance;
        public float dashSlashToRollTransitionExitTime;
        [MinMaxRange(0.0f, 1.0f)]
        public RangedFloat rollToDashSlashTransitionRange;
    }

    #endregion

    #region Monster Animator Controllers

    /// <summary>
    /// Holds thirteen controllers: six movement kinds (basic, flying, flying2, water, dragon,
    /// humanoid), each with a Shooter variant, plus one plain shooter controller.
    /// </summary>
    [Serializable]
    public class MonsterAnimatorControllers
    {
        public RuntimeAnimatorController basic;
        public RuntimeAnimatorController basicShooter;
        public RuntimeAnimatorController flying;
        public RuntimeAnimatorController flyingShooter;
        public RuntimeAnimatorController flying2;
        public RuntimeAnimatorController flying2Shooter;
        public RuntimeAnimatorController water;
        public RuntimeAnimatorController waterShooter;
        public RuntimeAnimatorController shooter;
        public RuntimeAnimatorController dragon;
        public RuntimeAnimatorController dragonShooter;
        public RuntimeAnimatorController humanoid;
        public RuntimeAnimatorController humanoidShooter;
    }

    #endregion

    #region Weapon Settings

    [Serializable]
    public class WeaponSettings
    {
        public WeaponItemData logicalMeleeWeapon;
        public WeaponItemData logicalRangedWeapon;
        public float meleeBaseChargeDistance;
        public float rangedBaseChargeDistance;
        public float longWeaponDamageMultiplier;
        public float rangedWeaponHealthPenalty;

        /// <summary>
        /// Both MeleeWeaponAttackSettings instances share one layout, so normal and long weapons
        /// differ only in the values saved for each.
        /// </summary>
        public MeleeWeaponAttackSettings normalWeapon;
        public MeleeWeaponAttackSettings longWeapon;
        public RangedWeaponAttackSettings rangedWeapon;
    }

    #endregion

    #region Skin Settings

    /// <summary>
    /// Gold and exp skins cover three areas, and chest skins cover only grassland and desert, three
    /// each. No dungeon chest skin is stored here.
    /// </summary>
    [Serializable]
    public class Skins
    {
        public SkinData grasslandGold;
        public SkinData grasslandExp;
        public SkinData desertGold;
        public SkinData desertExp;
        public SkinData dungeonGold;
        public SkinData dungeonExp;
        public ChestSkinData grasslandChestboxSkin;
        public ChestSkinData grasslandNormalChestSkin;
        public ChestSkinData grasslandGoldChestSkin;
        public ChestSkinData desertChestboxSkin;
        public ChestSkinData desertNormalChestSkin;
        public ChestSkinData desertGoldChestSkin;
    }

    #endregion

    #region Global Spike Trap Settings

    [Serializable]
    public class GlobalSpikeTrapSettings
    {
        /// <summary>
        /// Range(0, 1) limits only the inspector slider. A value assigned from code is not clamped,
        /// so readers get whatever was written.
        /// </summary>
        [Range(0.0f, 1.0f)]
        public float percentageDamageToPlayer;

        [Range(0.0f, 1.0f)]
        public float percentageDamageToEnemy;

    }

    #endregion

    #region Global Turret Settings

    [Serializable]
    public class GlobalTurretSettings
    {
        /// <summary>
        /// Uses the same pair of 0..1 damage fields as GlobalSpikeTrapSettings, plus separate
        /// turret settings for two locations.
        /// </summary>
        [Range(0.0f, 1.0f)]
        public float percentageDamageToPlayer;

        [Range(0.0f, 1.0f)]
        public float percentageDamageToEnemy;

        public TurretTrapSettings tombTurretSettings;
        public TurretTrapSettings ruinsTurretSettings;
    }

    #endregion

    #region Graphics Settings

    /// <summary>
    /// Holds four platform presets. Picking the one for the running platform happens in the code
    /// that reads graphicsSettings.
    /// </summary>
    [Serializable]
    public class GraphicsSettings
    {
        public GraphicsSettingsPreset mobile;
        public GraphicsSettingsPreset console;
        public GraphicsSettingsPreset tvOS;
        public GraphicsSettingsPreset Switch;
    }

    #endregion

    #region Full Mana Feedback

    /// <summary>
    /// Bundles a tint, a sound and an effect under one field. VFXSFXData pairs the same two asset
    /// types, but as a standalone asset.
    /// </summary>
    [Serializable]
    public class FullManaFeedback
    {
        public Color tintColor;
        public SoundData sfx;
        public VFXData vfx;
    }

    #endregion

    #region Unit View Squash

    [Serializable]
    public class UnitViewSquashSettings
    {
        /// <summary>
        /// Initializers set the starting values of a new instance, here 1.4 by 0.6 over 0.1. Values
        /// saved in the asset replace them on load.
        /// </summary>
        public float xAmount = 1.4f;
        public float yAmount = 0.6f;
        public float duration = 0.1f;
        /// <summary>
        /// Ease is the DOTween easing enum, and InOutElastic is only the starting value.
        /// </summary>
        public Ease easeType = Ease.InOutElastic;
    }

    #endregion

    #region Map Panning

    [Serializable]
    public class MapPanningSettings
    {
        /// <summary>
        /// The bounds have no initializers and start at (0, 0). The console multipliers start at
        /// 0.25 and 0.15 until the asset stores its own values.
        /// </summary>
        public Vector2 minBounds;
        public Vector2 maxBounds;
        public float consoleMultiplierX = 0.25f;
        public float consoleMultiplierY = 0.15f;
    }

    #endregion

    #region Companion Settings

    [Serializable]
    public class CompanionSettings
    {
        public float inCombatTeleportDistance;
        public float outOfCombatTeleportDistance;
        public float exitCombatDelay;
    }

    #endregion

    #region Monster Settings

    [Serializable]
    public class MonsterSettings
    {
        public int highLevelMonsterDifference;
    }

    #endregion Monster Settings

    #region Quest Settings

    [Serializable]
    public class QuestSettings
    {
        /// <summary>
        /// Difficulty is nested inside QuestSettings, so its five integer tiers are read as
        /// questSettings.difficulty.tier1 through tier5.
        /// </summary>
        [Serializable]
        public class Difficulty
        {
            public int tier1;
            public int tier2;
            public int tier3;
            public int tier4;
            public int tier5;
        }

        public Difficulty difficulty;
    }

    #endregion

    #region Keys

    [Serializable]
    public class Keys
    {
        /// <summary>
        /// KeyID is the entry type that KeyDatabase is declared over, so goldenKey points straight
        /// at one such entry.
        /// </summary>
        public KeyID goldenKey;
    }

    #endregion

    /// <summary>
    /// Version is free text, and BuildNumber and CFBundleVersionOSX are separate integers. Nothing
    /// here keeps the three in step.
    /// </summary>
    public string Version;
    public int BuildNumber;
    public int CFBundleVersionOSX;

    [Serializable]
    public class Features
    {
        public bool EnableSocialMediaLinks;
    }

    
    /// <summary>
    /// The Features group holds a single flag and is reached as config.features.
    /// </summary>
    public Features features;

    /// <summary>
    /// These toggles are plain bools, so each one is false in a newly created asset until it is
    /// ticked in the inspector.
    /// </summary>
    public bool playersCannotDie;
    public bool noQuestPrereqs;
    public bool disableButtonHints;
    public bool disableReconciliationPrompt;
    public bool isExhibitionBuild;
    public MewGameFlags availableMewGameModifiers;

    #region Data

    #region Unit Data

    public UnitData catUnitData;
    public UnitData dogUnitData;

    /// <summary>
    /// Only these five unit fields have initializers. The rest of this group starts at 0 in a new
    /// asset.
    /// </summary>
    public int manaRegenPerSwing = 1;
    public float acceleration = 15f;
    public float deceleration = -100f;
    public float rollDuration = 0.4f;
    public float reviveInvulDuration = 5f;
    public float timeToEnterSprint;
    public float sprintMoveSpeedIncrease;
    public float sprintAcceleration;
    public float sprintAnimationMultiplierMax;
    public float defenceRegenInterval;
    public float defenceRegenDelayOnDamage;
    public float defenceRegenPercentage;

    #endregion

    public float rangedWeaponAutoTargetAngle;

    #region Growth Settings

    /// <summary>
    /// The player, monster, override-monster and equipment sets each scale health, attack and
    /// magic, and the equipment set adds defense. expDropMultiplierPerLevel stands apart from these
    /// sets.
    /// </summary>
    public float playerHealthGrowthMultiplier;
    public float playerAttackGrowthMultiplier;
    public float playerMagicGrowthMultiplier;
    public float monsterHealthGrowthMultiplier;
    public float monsterAttackGrowthMultiplier;
    public float monsterMagicGrowthMultiplier;
    public float overrideMonsterHealthGrowthMultiplier;
    public float overrideMonsterAttackGrowthMultiplier;
    public float overrideMonsterMagicGrowthMultiplier;
    public float equipmentHealthGrowthMultiplier;
    public float equipmentAttackGrowthMultiplier;
    public float equipmentMagicGrowthMultiplier;
    public float equipmentDefenseGrowthMultiplier;
    public float expDropMultiplierPerLevel;

    #endregion

    #region Attack Settings

    /// <summary>
    /// These top-level charge and range values sit beside the hidden chargeRange, chargeDuration
    /// and attackRange fields in MeleeWeaponAttackSettings. Those hidden fields cannot be edited in
    /// the normal inspector, so any value in them is written by code or already stored in the
    /// asset.
    /// </summary>
    public float meleeWeaponChargeDuration;
    public float rangedWeaponChargeDuration;

    public float normalWeaponChargeRange;
    public float normalWeaponAttackRange;

    public float longWeaponChargeRange;
    public float longWeaponAttackRange;

    public float criticalDamageMultiplier;
    public float criticalHitChance;

    #endregion

    public float coopHealthModifier;

    #region Combat Text Animations

    /// <summary>
    /// Holds one animation asset per kind of floating combat text, covering damage variants, damage
    /// taken, healing, mana, pickups and the no-mana and catnap messages.
    /// </summary>
    public CombatTextAnimation damageTextAnimation;
    public CombatTextAnimation strongDamageTextAnimation;
    public CombatTextAnimation weakDamageTextAnimation;
    public CombatTextAnimation shieldedDamageTextAnimation;
    public CombatTextAnimation criticalDamageTextAnimation;
    public CombatTextAnimation damageTakenTextAnimation;
    public CombatTextAnimation shieldDamageTakenTextAnimation;
    public CombatTextAnimation noManaTextAnimation;
    public CombatTextAnimation goldTakenAnimation;
    public CombatTextAnimation xpTakenAnimation;
    public CombatTextAnimation healTextAnimation;
    public CombatTextAnimation manaTextAnimation;
    public CombatTextAnimation catnapTextAnimation;

    #endregion

    #region VFX

    /// <summary>
    /// Attack hits come in normal, strong, weak, critical and shielded forms, and spell hits in
    /// normal, strong and weak forms. Three spells also have separate enemy versions, while healpaw
    /// has none.
    /// </summary>
    public VFXData hitVFXData;
    public VFXData strongHitVFXData;
    public VFXData criticalHitVFXData;
    public VFXData weakHitVFXData;
    public VFXData spellHitVFXData;
    public VFXData strongSpellHitVFXData;
    public VFXData weakSpellHitVFXData;
    public VFXData shieldedHitVFXData;
    public VFXData deathVFXData;
    public VFXData flamepurrVFXData;
    public VFXData lightnyanVFXData;
    public VFXData freezepawVFXData;
    public VFXData healpawVFXData;
    public VFXData flamepurrEnemyVFXData;
    public VFXData lightnyanEnemyVFXData;
    public VFXData freezepawEnemyVFXData;
    public VFXData levelUpVFXData;
    public VFXData healVFXData;
    public VFXData reviveVFXData;
    public VFXData manaVFXData;

    #endregion

    #region Flash Colors

    public ColorData monsterGetHitFlashColor;
    public ColorData monsterSkillCastFlashColor;

    #endregion

    #region Panel System

    public PanelSystemData panelSystemData;

    #endregion

    #region Passive Text Data

    public PassiveTextData passiveTextData;

    #region Uses SoundData

    /// <summary>
    /// This predicate returns the result of comparing the given sound reference with null using !=.
    /// </summary>
    private bool NonNullSoundData(SoundData data)
    {
        return data != null;
    }

    #endregion

    #endregion

    #region Prefabs

    /// <summary>
    /// The controller prefab sits beside four ExternalBehaviorTree assets. Which tree a spawned
    /// controller runs is decided by the code that reads these fields.
    /// </summary>
    public GameObject behaviorTreeControllerPrefab;
    public ExternalBehaviorTree companionBehaviour;
    public ExternalBehaviorTree playerBehaviour;
    public ExternalBehaviorTree monsterBehaviour;
    public ExternalBehaviorTree npcMoverBehaviour;

    #endregion

    #region Sounds

    /// <summary>
    /// These sounds sit directly on the class rather than inside the Sounds group, so they are read
    /// as config.monsterHit and not through config.sounds.
    /// </summary>
    public SoundData monsterHit;
    public SoundData strongMonsterHit;
    public SoundData weakMonsterHit;
    public SoundData shieldedHit;

    public SoundData monsterDeath;
    public SoundData dragonDeath;

    public SoundData catPlayerHit;
    public SoundData dogPlayerHit;

    public SoundData goldPickUp;
    public SoundData expPickUp;
    public SoundData levelUp;
    public SoundData catnapHeal;

    public SoundData questCompleteChime;
    public SoundData dialogBeep;

    public SoundData messagePanelAppearSFX;
    public SoundData fullscreenMessagePanelAppearSFX;

    public SoundData weakSpellHitSFXData;
    public SoundData strongSpellHitSFXData;
    public SoundData normalSpellHitSFXData;

    public SoundData emojiAppearSFX;

    public SoundData getItemEpicSFXData;

    public SoundData friendlyReviveSFX;

    public SoundData manaPawSFX;

    #endregion

    #region Camera Shake

    /// <summary>
    /// Holds three shake strengths, each a ShakePreset asset from the camera library imported
    /// above.
    /// </summary>
    public ShakePreset lightCameraShake;
    public ShakePreset mediumCameraShake;
    public ShakePreset strongCameraShake;

    #endregion

    public CameraPresets cameraPresets;
    public WorldGridPresets worldGridPresets;

    /// <summary>
    /// Revive rate and health percentage each come as a normal and an out-of-combat value. The
    /// close-friend rate is paired with its own distance.
    /// </summary>
    public int reviveCountRequired;
    public float reviveCountInterval;
    public int normalReviveRate;
    public int outOfCombatReviveRate;
    public float normalReviveHealthPercentage;
    public float outOfCombatReviveHealthPercentage;

    public int closeFriendReviveRate;
    public float closeFriendReviveDistance;

    /// <summary>
    /// The slider is limited to 0..1, so the threshold is entered as a fraction, not a whole-number
    /// percent.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float healpawCastLowHealthThreshold;

    #region Spell Settings

    public float spellCastDelay;

    /// <summary>
    /// The tooltip covers only the inspector. The cast delay above is a separate value, and neither
    /// has a range limit.
    /// </summary>
    [Tooltip("Period for companion to attempt spell cast")]
    public float spellCastPeriod;

    #endregion

    #region Companion Attack Settings

    /// <summary>
    /// Min and max are independent fields, so nothing here enforces companionAttacksMin &lt;=
    /// companionAttacksMax or the same order for the delays.
    /// </summary>
    public int companionAttacksMin;
    public int companionAttacksMax;
    public float companionAttackDelayMin;
    public float companionAttackDelayMax;
    public float companionAttackAvoidance;

    #endregion

    /// <summary>
    /// When the asset loads, Unity's serializer fills these group fields with instances rather than
    /// leaving them null. The group types can be declared further down, because C# does not require
    /// declaration before use.
    /// </summary>
    public CameraTransitions cameraTransitions;
    public Prefabs prefabs;
    public Sounds sounds;
    public Animations animations;
    public Colors colors;
    public Scenes scenes;
    public VFXDataReferences vFX;
    public SpellDataReferences spellDataReferences;
    public SpellEquipmentTester spellEquipTester;
    public EquipmentAnimation equipmentAnimation;
    public RoyalArtsSettings royalArtsSettings;
    public MonsterAnimatorControllers monsterAnimatorControllers;
    public WeaponSettings weaponSettings;
    public Skins skins;
    public GlobalSpikeTrapSettings globalSpikeTrapSettings;
    public GlobalTurretSettings globalTurretSettings;
    public GraphicsSettings graphicsSettings;
    public FullManaFeedback fullManaFeedback;
    public UnitViewSquashSettings unitViewSquashSettings;
    public MapPanningSettings mapPanningSettings;
    public CompanionSettings companionSettings;
    public MonsterSettings monsterSettings;
    public QuestSettings questSettings;
    public Keys keys;
    /// <summary>
    /// ColorConfigData is not one of the nested classes in this file, unlike the group fields
    /// around it.
    /// </summary>
    public ColorConfigData colorConfigData;
    public InterfaceSettings interfaceSettings;
    public QuestIDReferences questIDReferences;
    public NewGamePlusSettings newGamePlusSettings;
    public MewGameSettings mewGameSettings;
    /// <summary>
    /// Unity matches stored values by field name, not by type name, so renaming storyModeSettings
    /// to match its GameDifficultySettings type would drop the saved values.
    /// </summary>
    public GameDifficultySettings storyModeSettings;

    [Serializable]
    public class InterfaceSettings
    {
        public float redMarkerMaxScale;
    }

    [Serializable]
    public class QuestIDReferences
    {
        /// <summary>
        /// Holds three IDs for the first main quest: a plain one and two suffixed variants that are
        /// chosen by whichever code reads questIDReferences.
        /// </summary>
        public QuestID mainQuest_001;
        public QuestID mainQuest_001_NGPLUS;
        public QuestID mainQuest_001_MEWGAME;
    }

    [Serializable]
    public class NewGamePlusSettings
    {
        public float monsterExpDropMultiplierPerLevel;
        public float monsterGoldDropMultiplier;
    }

    [Serializable]
    public class MewGameSettings
    {
        /// <summary>
        /// None of these multipliers has a range attribute. A timeScale or expFactor of 0 is stored
        /// as-is and passed unchanged to whatever reads it.
        /// </summary>
        public float timeScale;
        public float expFactor;
        public float reduceExpRequired;
        public int initialLifeCount;

        [Tooltip("1.0 as base value.")]
        public float amplifyLevel;

        public float autoRegenInterval;
        public int autoRegenValue;
    }

    [Serializable]
    public class GameDifficultySettings
    {
        public float playerHealthModifier;
        public float monsterHealthModifier;
        public float playerDamageReceivedModifier;
    }

    [Serializable]
    public class MeleeWeaponAttackSettings
    {
        /// <summary>
        /// HideInInspector hides this field in the inspector, but it stays public and serialized,
        /// so a value written from code is saved with the asset.
        /// </summary>
        [HideInInspector]
        public float chargeRange;

        [HideInInspector]
        public float chargeDuration;

        [HideInInspector]
        public float attackRange;

        /// <summary>
        /// Unlike the three hidden fields above, the dash fields are editable in the inspector for
        /// both normal and long weapons.
        /// </summary>
        public float dashChargeRange;

        public float dashChargeDistance;
        public float dashChargeDuration;
        public float dashAttackRange;
        public float dashDamageMultiplier;
    }

    /// <summary>
    /// Keeps only the dash distance, duration and damage multiplier. Ranged weapons have no charge
    /// range or attack range fields here.
    /// </summary>
    [Serializable]
    public class RangedWeaponAttackSettings
    {
        public float dashChargeDistance;
        public float dashChargeDuration;
        public float dashDamageMultiplier;
    }

    #endregion
}

/// <summary>
/// Component indices of the Game context. Each index is the position of its component in both
/// arrays below, and equals the literal index that GameEntity uses for that component.
/// </summary>
public static class GameComponentsLookup {

    /// <summary>
    /// Indices start at zero and rise by exactly one per constant with no gaps, so each value is
    /// also the constant's position in this list. Inserting or removing a component therefore
    /// shifts every later constant by one. Both arrays must then shift with it, along with
    /// TotalComponents and the literal indices in GameEntity.
    /// </summary>
    public const int Active = 0;
    public const int ActiveForQuest = 1;
    /// <summary>
    /// The order is alphabetical by component name, ignoring case. That is why AirshipCommand (4)
    /// falls between AIPlayer (3) and AIState (5): compared case-insensitively, "air" sorts after
    /// "aip" and before "ais". An ordinal, case-sensitive sort would put AirshipCommand after
    /// AIState and renumber both.
    /// </summary>
    public const int AIBehavior = 2;
    public const int AIPlayer = 3;
    public const int AirshipCommand = 4;
    public const int AIState = 5;
    public const int AttackAnimationTime = 6;
    /// <summary>
    /// Listener components such as this one take an ordinary slot of their own, next to the
    /// component whose name they extend. Adding or dropping a listener renumbers everything after
    /// it, just as a data component would.
    /// </summary>
    public const int AttackAnimationTimeListener = 7;
    public const int AttackCommand = 8;
    public const int Attacking = 9;
    public const int AttackRange = 10;
    public const int AttackTell = 11;
    public const int BehaviorTreeController = 12;
    public const int BehaviorTreeControllerListener = 13;
    public const int CameraFollowTarget = 14;
    public const int CatnapCommand = 15;
    public const int Charge = 16;
    public const int ChargeRange = 17;
    public const int Cleanup = 18;
    public const int CollectibleAmount = 19;
    public const int CollectibleExp = 20;
    public const int CollectibleGold = 21;
    public const int CollectibleObject = 22;
    public const int CollectibleSpawnWithAnimation = 23;
    public const int CollectibleTaken = 24;
    public const int CompanionAIState = 25;
    public const int Controller = 26;
    public const int DamageTaken = 27;
    public const int DamageTakenListener = 28;
    public const int DamageTrigger = 29;
    public const int DashAttack = 30;
    public const int Defence = 31;
    public const int DefenceListener = 32;
    public const int DefenceRegen = 33;
    public const int DespawnCommand = 34;
    /// <summary>
    /// This is one of two entries whose type lives in the CatQuest namespace. The constant and the
    /// name string are still the bare "FollowTarget", so the lookup does not depend on the type's
    /// namespace.
    /// </summary>
    public const int Despawned = 35;
    public const int DespawnedListener = 36;
    public const int Destroyed = 37;
    public const int ElementalHit = 38;
    public const int EnemyHPBar = 39;
    public const int EquippedSpell = 40;
    /// <summary>
    /// Worked example of the shared index: Health is 49, so componentNames[49] is "Health" and
    /// componentTypes[49] is typeof(HealthComponent). Any reader of either array must use the
    /// constant rather than a hand-written number, or a later renumbering will silently point at
    /// another component.
    /// </summary>
    public const int Facing = 41;
    public const int FacingRight = 42;
    public const int FollowTarget = 43;
    public const int GameActiveListener = 44;
    public const int GameDestroyedListener = 45;
    public const int GridElement = 46;
    public const int GridState = 47;
    /// <summary>
    /// A RemovedListener constant gets its own index, separate from the plain listener just above
    /// it. Both listeners sit directly after the component they are named for.
    /// </summary>
    public const int HealAmount = 48;
    public const int Health = 49;
    public const int HealthListener = 50;
    public const int HideMonsterTracker = 51;
    public const int Hit = 52;
    public const int HitStop = 53;
    public const int InCombatMode = 54;
    public const int InCombatModeListener = 55;
    /// <summary>
    /// Mana follows ManaAmount even though "Mana" is the shorter name. The sort key is the full
    /// type name with its Component suffix: "ManaAmountComponent" precedes "ManaComponent" because
    /// 'A' comes before 'C'. The same rule places SpikeTrapBaseData before SpikeTrap and
    /// TimerComplete before Timer.
    /// </summary>
    public const int InCombatModeRemovedListener = 56;
    public const int InteractCommand = 57;
    public const int Killed = 58;
    public const int KilledListener = 59;
    public const int Knockback = 60;
    public const int LastSpellUsed = 61;
    public const int LastSpellUsedListener = 62;
    public const int ManaAmount = 63;
    public const int Mana = 64;
    public const int ManaListener = 65;
    public const int Monster = 66;
    public const int MonsterType = 67;
    public const int Movable = 68;
    public const int MoveAcceleration = 69;
    public const int MoveDirection = 70;
    public const int MoveSpeed = 71;
    public const int MoveSpeedMultiplier = 72;
    public const int Moving = 73;
    public const int MovingGridElement = 74;
    public const int MovingTime = 75;
    public const int NPC = 76;
    /// <summary>
    /// Names here must be valid C# identifiers, and the matching string in componentNames is the
    /// identifier spelled exactly the same way. A renamed constant needs its string entry changed
    /// at the same position.
    /// </summary>
    public const int Optional = 77;
    /// <summary>
    /// This slot's type is typeof(Projectile), not a ProjectileComponent type; it is the only entry
    /// without the Component suffix. Its string is still "Projectile", so name-based lookups stay
    /// the same for this component.
    /// </summary>
    public const int Owner = 78;
    public const int PassiveStats = 79;
    public const int PlayerCharacter = 80;
    public const int PlayerControlled = 81;
    public const int PlayerId = 82;
    public const int PlayerIdListener = 83;
    public const int PlayerIdRemovedListener = 84;
    public const int Position = 85;
    public const int Projectile = 86;
    public const int ProjectileArmingTime = 87;
    public const int ProjectileAttack = 88;
    public const int ProjectileCommand = 89;
    public const int ProjectileLaunchParams = 90;
    public const int ProjectileMotionPhase = 91;
    public const int ProjectileState = 92;
    public const int ProjectileStats = 93;
    public const int ProjectileTargetEntity = 94;
    public const int ProjectileTargetPosition = 95;
    public const int ProjectileView = 96;
    public const int ProjectileViewController = 97;
    public const int ProjectileViewTrail = 98;
    public const int QuestSpawner = 99;
    /// <summary>
    /// The digit in the name is kept as is in the constant, the string and the type name
    /// (Rigidbody2DComponent). It does not affect the order: "Rigidbody2D" sorts before
    /// "RollCommand" because 'i' precedes 'o'.
    /// </summary>
    public const int RangedWeaponHPReduction = 100;
    public const int RangedWeaponHPReductionListener = 101;
    public const int RangedWeaponHPReductionRemovedListener = 102;
    public const int ReviveCount = 103;
    public const int ReviveCountListener = 104;
    public const int ReviveCountRemovedListener = 105;
    public const int Revived = 106;
    public const int RevivedListener = 107;
    public const int Rigidbody2D = 108;
    public const int RollCommand = 109;
    public const int Rolling = 110;
    public const int SetUnitFlags = 111;
    public const int Size = 112;
    /// <summary>
    /// SpikeTrapBaseData takes 121 and SpikeTrap takes 122, by the suffix-based ordering noted at
    /// Mana. Swapping these two values without swapping the array entries would hand each one the
    /// other's name and type.
    /// </summary>
    public const int SpawnCommand = 113;
    public const int Spawned = 114;
    public const int SpawnedListener = 115;
    public const int Spawner = 116;
    public const int SpawnerRef = 117;
    public const int SpellFlags = 118;
    public const int SpellStatusRef = 119;
    public const int SpellStatusRefListener = 120;
    /// <summary>
    /// TimerComplete (129) precedes Timer (130): "TimerCompleteComponent" and "TimerComponent"
    /// first differ at 'l' versus 'o'.
    /// </summary>
    public const int SpikeTrapBaseData = 121;
    public const int SpikeTrap = 122;
    public const int SpikeTrapSpawner = 123;
    public const int Sprinting = 124;
    public const int Stats = 125;
    public const int SwapPlayerCommand = 126;
    public const int TeleportCommand = 127;
    public const int TimedDestroy = 128;
    public const int TimerComplete = 129;
    public const int Timer = 130;
    public const int ToBeActivated = 131;
    /// <summary>
    /// The second CatQuest-namespace type, listed as typeof(CatQuest.VFXComponent). "VFX" still
    /// sorts before "View" because 'f' precedes 'i' when case is ignored.
    /// </summary>
    public const int ToBeDeactivated = 132;
    public const int Trigger = 133;
    public const int Unit = 134;
    /// <summary>
    /// Weapon is the highest index, so the component count is 143 + 1 = 144, the value of
    /// TotalComponents. A component added after Weapon would take 144 and raise the count to 145.
    /// </summary>
    public const int UnitFlags = 135;
    public const int UnitLevel = 136;
    public const int UnitSize = 137;
    public const int UnitTypeFilter = 138;
    public const int UnitViewController = 139;
    public const int VFX = 140;
    public const int View = 141;
    public const int WaterWalkingStatMod = 142;
    public const int Weapon = 143;

    /// <summary>
    /// Must equal the array lengths and the component count passed to GameContext.
    /// </summary>
    public const int TotalComponents = 144;

    /// <summary>
    /// Entry i is the text of the constant whose value is i, so componentNames[Weapon] is "Weapon".
    /// The array holds TotalComponents strings, indices 0 to 143. readonly only fixes which array
    /// the field refers to; the strings inside can still be reassigned by any caller, since the
    /// field is public.
    /// </summary>
    public static readonly string[] componentNames = {
        "Active",
        "ActiveForQuest",
        "AIBehavior",
        "AIPlayer",
        "AirshipCommand",
        "AIState",
        "AttackAnimationTime",
        "AttackAnimationTimeListener",
        "AttackCommand",
        "Attacking",
        "AttackRange",
        "AttackTell",
        "BehaviorTreeController",
        "BehaviorTreeControllerListener",
        "CameraFollowTarget",
        "CatnapCommand",
        "Charge",
        "ChargeRange",
        "Cleanup",
        "CollectibleAmount",
        "CollectibleExp",
        "CollectibleGold",
        "CollectibleObject",
        "CollectibleSpawnWithAnimation",
        "CollectibleTaken",
        "CompanionAIState",
        "Controller",
        "DamageTaken",
        "DamageTakenListener",
        "DamageTrigger",
        "DashAttack",
        "Defence",
        "DefenceListener",
        "DefenceRegen",
        "DespawnCommand",
        "Despawned",
        "DespawnedListener",
        "Destroyed",
        "ElementalHit",
        "EnemyHPBar",
        "EquippedSpell",
        "Facing",
        "FacingRight",
        "FollowTarget",
        "GameActiveListener",
        "GameDestroyedListener",
        "GridElement",
        "GridState",
        "HealAmount",
        "Health",
        "HealthListener",
        "HideMonsterTracker",
        "Hit",
        "HitStop",
        "InCombatMode",
        "InCombatModeListener",
        "InCombatModeRemovedListener",
        "InteractCommand",
        "Killed",
        "KilledListener",
        "Knockback",
        "LastSpellUsed",
        "LastSpellUsedListener",
        "ManaAmount",
        "Mana",
        "ManaListener",
        "Monster",
        "MonsterType",
        "Movable",
        "MoveAcceleration",
        "MoveDirection",
        "MoveSpeed",
        "MoveSpeedMultiplier",
        "Moving",
        "MovingGridElement",
        "MovingTime",
        "NPC",
        "Optional",
        "Owner",
        "PassiveStats",
        "PlayerCharacter",
        "PlayerControlled",
        "PlayerId",
        "PlayerIdListener",
        "PlayerIdRemovedListener",
        "Position",
        "Projectile",
        "ProjectileArmingTime",
        "ProjectileAttack",
        "ProjectileCommand",
        "ProjectileLaunchParams",
        "ProjectileMotionPhase",
        "ProjectileState",
        "ProjectileStats",
        "ProjectileTargetEntity",
        "ProjectileTargetPosition",
        "ProjectileView",
        "ProjectileViewController",
        "ProjectileViewTrail",
        "QuestSpawner",
        "RangedWeaponHPReduction",
        "RangedWeaponHPReductionListener",
        "RangedWeaponHPReductionRemovedListener",
        "ReviveCount",
        "ReviveCountListener",
        "ReviveCountRemovedListener",
        "Revived",
        "RevivedListener",
        "Rigidbody2D",
        "RollCommand",
        "Rolling",
        "SetUnitFlags",
        "Size",
        "SpawnCommand",
        "Spawned",
        "SpawnedListener",
        "Spawner",
        "SpawnerRef",
        "SpellFlags",
        "SpellStatusRef",
        "SpellStatusRefListener",
        "SpikeTrapBaseData",
        "SpikeTrap",
        "SpikeTrapSpawner",
        "Sprinting",
        "Stats",
        "SwapPlayerCommand",
        "TeleportCommand",
        "TimedDestroy",
        "TimerComplete",
        "Timer",
        "ToBeActivated",
        "ToBeDeactivated",
        "Trigger",
        "Unit",
        "UnitFlags",
        "UnitLevel",
        "UnitSize",
        "UnitTypeFilter",
        "UnitViewController",
        "VFX",
        "View",
        "WaterWalkingStatMod",
        "Weapon"
    };

    /// <summary>
    /// Entry i is the component type stored at index i, normally the constant's name plus
    /// "Component". The exceptions are Projectile (index 86, bare type name) and the two
    /// CatQuest-namespaced types at FollowTarget (43) and VFX (140). Like componentNames, this
    /// array has exactly TotalComponents entries, and readonly does not stop its elements from
    /// being overwritten. Reordering a single line here without the matching constant and string
    /// would pair a name with the wrong type.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActiveComponent),
        typeof(ActiveForQuestComponent),
        typeof(AIBehaviorComponent),
        typeof(AIPlayerComponent),
        typeof(AirshipCommandComponent),
        typeof(AIStateComponent),
        typeof(AttackAnimationTimeComponent),
        typeof(AttackAnimationTimeListenerComponent),
        typeof(AttackCommandComponent),
        typeof(AttackingComponent),
        typeof(AttackRangeComponent),
        typeof(AttackTellComponent),
        typeof(BehaviorTreeControllerComponent),
        typeof(BehaviorTreeControllerListenerComponent),
        typeof(CameraFollowTargetComponent),
        typeof(CatnapCommandComponent),
        typeof(ChargeComponent),
        typeof(ChargeRangeComponent),
        typeof(CleanupComponent),
        typeof(CollectibleAmountComponent),
        typeof(CollectibleExpComponent),
        typeof(CollectibleGoldComponent),
        typeof(CollectibleObjectComponent),
        typeof(CollectibleSpawnWithAnimationComponent),
        typeof(CollectibleTakenComponent),
        typeof(CompanionAIStateComponent),
        typeof(ControllerComponent),
        typeof(DamageTakenComponent),
        typeof(DamageTakenListenerComponent),
        typeof(DamageTriggerComponent),
        typeof(DashAttackComponent),
        typeof(DefenceComponent),
        typeof(DefenceListenerComponent),
        typeof(DefenceRegenComponent),
        typeof(DespawnCommandComponent),
        typeof(DespawnedComponent),
        typeof(DespawnedListenerComponent),
        typeof(DestroyedComponent),
        typeof(ElementalHitComponent),
        typeof(EnemyHPBarComponent),
        typeof(EquippedSpellComponent),
        typeof(FacingComponent),
        typeof(FacingRightComponent),
        typeof(CatQuest.FollowTargetComponent),
        typeof(GameActiveListenerComponent),
        typeof(GameDestroyedListenerComponent),
        typeof(GridElementComponent),
        typeof(GridStateComponent),
        typeof(HealAmountComponent),
        typeof(HealthComponent),
        typeof(HealthListenerComponent),
        typeof(HideMonsterTrackerComponent),
        typeof(HitComponent),
        typeof(HitStopComponent),
        typeof(InCombatModeComponent),
        typeof(InCombatModeListenerComponent),
        typeof(InCombatModeRemovedListenerComponent),
        typeof(InteractCommandComponent),
        typeof(KilledComponent),
        typeof(KilledListenerComponent),
        typeof(KnockbackComponent),
        typeof(LastSpellUsedComponent),
        typeof(LastSpellUsedListenerComponent),
        typeof(ManaAmountComponent),
        typeof(ManaComponent),
        typeof(ManaListenerComponent),
        typeof(MonsterComponent),
        typeof(MonsterTypeComponent),
        typeof(MovableComponent),
        typeof(MoveAccelerationComponent),
        typeof(MoveDirectionComponent),
        typeof(MoveSpeedComponent),
        typeof(MoveSpeedMultiplierComponent),
        typeof(MovingComponent),
        typeof(MovingGridElementComponent),
        typeof(MovingTimeComponent),
        typeof(NPCComponent),
        typeof(OptionalComponent),
        typeof(OwnerComponent),
        typeof(PassiveStatsComponent),
        typeof(PlayerCharacterComponent),
        typeof(PlayerControlledComponent),
        typeof(PlayerIdComponent),
        typeof(PlayerIdListenerComponent),
        typeof(PlayerIdRemovedListenerComponent),
        typeof(PositionComponent),
        typeof(Projectile),
        typeof(ProjectileArmingTimeComponent),
        typeof(ProjectileAttackComponent),
        typeof(ProjectileCommandComponent),
        typeof(ProjectileLaunchParamsComponent),
        typeof(ProjectileMotionPhaseComponent),
        typeof(ProjectileStateComponent),
        typeof(ProjectileStatsComponent),
        typeof(ProjectileTargetEntityComponent),
        typeof(ProjectileTargetPositionComponent),
        typeof(ProjectileViewComponent),
        typeof(ProjectileViewControllerComponent),
        typeof(ProjectileViewTrailComponent),
        typeof(QuestSpawnerComponent),
        typeof(RangedWeaponHPReductionComponent),
        typeof(RangedWeaponHPReductionListenerComponent),
        typeof(RangedWeaponHPReductionRemovedListenerComponent),
        typeof(ReviveCountComponent),
        typeof(ReviveCountListenerComponent),
        typeof(ReviveCountRemovedListenerComponent),
        typeof(RevivedComponent),
        typeof(RevivedListenerComponent),
        typeof(Rigidbody2DComponent),
        typeof(RollCommandComponent),
        typeof(RollingComponent),
        typeof(SetUnitFlagsComponent),
        typeof(SizeComponent),
        typeof(SpawnCommandComponent),
        typeof(SpawnedComponent),
        typeof(SpawnedListenerComponent),
        typeof(SpawnerComponent),
        typeof(SpawnerRefComponent),
        typeof(SpellFlagsComponent),
        typeof(SpellStatusRefComponent),
        typeof(SpellStatusRefListenerComponent),
        typeof(SpikeTrapBaseDataComponent),
        typeof(SpikeTrapComponent),
        typeof(SpikeTrapSpawnerComponent),
        typeof(SprintingComponent),
        typeof(StatsComponent),
        typeof(SwapPlayerCommandComponent),
        typeof(TeleportCommandComponent),
        typeof(TimedDestroyComponent),
        typeof(TimerCompleteComponent),
        typeof(TimerComponent),
        typeof(ToBeActivatedComponent),
        typeof(ToBeDeactivatedComponent),
        typeof(TriggerComponent),
        typeof(UnitComponent),
        typeof(UnitFlagsComponent),
        typeof(UnitLevelComponent),
        typeof(UnitSizeComponent),
        typeof(UnitTypeFilterComponent),
        typeof(UnitViewControllerComponent),
        typeof(CatQuest.VFXComponent),
        typeof(ViewComponent),
        typeof(WaterWalkingStatModComponent),
        typeof(WeaponComponent)
    };
}

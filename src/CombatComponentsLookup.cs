/// <summary>
/// Gives each combat component a fixed slot index and keeps two parallel arrays, names and types,
/// in that same order. CombatContext sizes every entity's component slots from TotalComponents and
/// passes both arrays to its ContextInfo. Entry i of each array must therefore describe the
/// component whose constant is i. Example: Destroyed is 14, so componentNames[14] is "Destroyed"
/// and componentTypes[14] is DestroyedComponent.
/// </summary>
public static class CombatComponentsLookup {

    /// <summary>
    /// Indices run from 0 to 46 with no gaps or repeats; two constants with one value would make
    /// two components share a slot.
    /// </summary>
    public const int Attack = 0;
    public const int AttackHit = 1;
    public const int AttackRange = 2;
    public const int AttackTell = 3;
    public const int CamShakeIntensity = 4;
    public const int Cleanup = 5;
    public const int Collider = 6;
    public const int CombatDestroyedListener = 7;
    public const int CriticalHit = 8;
    public const int Damage = 9;
    public const int DamageText = 10;
    public const int DamageType = 11;
    public const int DashAttack = 12;
    public const int DashAttackHit = 13;
    public const int Destroyed = 14;
    public const int ElementalType = 15;
    public const int Heal = 16;
    public const int ManaRegen = 17;
    public const int Position = 18;
    public const int ProjectileHit = 19;
    public const int ProjectileStats = 20;
    public const int SensedBy = 21;
    public const int Sensor = 22;
    public const int Source = 23;
    public const int SpellAreaCommand = 24;
    public const int SpellAreaEffect = 25;
    public const int SpellCasterStats = 26;
    public const int SpellCommand = 27;
    public const int Spell = 28;
    public const int SpellData = 29;
    public const int SpellEffectProcessed = 30;
    public const int SpellHit = 31;
    public const int SpellInstantEffect = 32;
    public const int SpellLevel = 33;
    public const int SpellOverTimeEffect = 34;
    public const int SpellPosition = 35;
    public const int SpellRemoveEffect = 36;
    public const int SpellSlot = 37;
    public const int SpellStatModifier = 38;
    public const int SpellStatusStack = 39;
    public const int SpellTicks = 40;
    public const int SpellViewController = 41;
    public const int Target = 42;
    public const int TimerComplete = 43;
    public const int Timer = 44;
    public const int TrapTerminate = 45;
    public const int WeaponSwingNumber = 46;

    /// <summary>
    /// One more than the highest index, 46, so an array of this length has a slot for every
    /// constant; adding a component means raising this and extending both arrays at the same
    /// position.
    /// </summary>
    public const int TotalComponents = 47;

    /// <summary>
    /// Entry i names the component whose constant is i, and matchers and the context use it
    /// wherever an index has to be shown as text.
    /// </summary>
    public static readonly string[] componentNames = {
        "Attack",
        "AttackHit",
        "AttackRange",
        "AttackTell",
        "CamShakeIntensity",
        "Cleanup",
        "Collider",
        "CombatDestroyedListener",
        "CriticalHit",
        "Damage",
        "DamageText",
        "DamageType",
        "DashAttack",
        "DashAttackHit",
        "Destroyed",
        "ElementalType",
        "Heal",
        "ManaRegen",
        "Position",
        "ProjectileHit",
        "ProjectileStats",
        "SensedBy",
        "Sensor",
        "Source",
        "SpellAreaCommand",
        "SpellAreaEffect",
        "SpellCasterStats",
        "SpellCommand",
        "Spell",
        "SpellData",
        "SpellEffectProcessed",
        "SpellHit",
        "SpellInstantEffect",
        "SpellLevel",
        "SpellOverTimeEffect",
        "SpellPosition",
        "SpellRemoveEffect",
        "SpellSlot",
        "SpellStatModifier",
        "SpellStatusStack",
        "SpellTicks",
        "SpellViewController",
        "Target",
        "TimerComplete",
        "Timer",
        "TrapTerminate",
        "WeaponSwingNumber"
    };

    /// <summary>
    /// Same order as the names, with 47 types; one type can sit at different indices in different
    /// contexts, as PositionComponent is 18 here while audio entities reach it through
    /// AudioComponentsLookup.Position.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AttackComponent),
        typeof(AttackHitComponent),
        typeof(AttackRangeComponent),
        typeof(AttackTellComponent),
        typeof(CamShakeIntensityComponent),
        typeof(CleanupComponent),
        typeof(ColliderComponent),
        typeof(CombatDestroyedListenerComponent),
        typeof(CriticalHitComponent),
        typeof(DamageComponent),
        typeof(DamageTextComponent),
        typeof(DamageTypeComponent),
        typeof(DashAttackComponent),
        typeof(DashAttackHitComponent),
        typeof(DestroyedComponent),
        typeof(ElementalTypeComponent),
        typeof(HealComponent),
        typeof(ManaRegenComponent),
        typeof(PositionComponent),
        typeof(ProjectileHitComponent),
        typeof(ProjectileStatsComponent),
        typeof(SensedByComponent),
        typeof(SensorComponent),
        typeof(SourceComponent),
        typeof(SpellAreaCommandComponent),
        typeof(SpellAreaEffectComponent),
        typeof(SpellCasterStatsComponent),
        typeof(SpellCommandComponent),
        typeof(SpellComponent),
        typeof(SpellDataComponent),
        typeof(SpellEffectProcessed),
        typeof(SpellHitComponent),
        typeof(SpellInstantEffectComponent),
        typeof(SpellLevelComponent),
        typeof(SpellOverTimeEffectComponent),
        typeof(SpellPositionComponent),
        typeof(SpellRemoveEffectComponent),
        typeof(CatQuest.SpellSlotComponent),
        typeof(SpellStatModifierComponent),
        typeof(SpellStatusStackComponent),
        typeof(SpellTicksComponent),
        typeof(SpellViewControllerComponent),
        typeof(TargetComponent),
        typeof(TimerCompleteComponent),
        typeof(TimerComponent),
        typeof(TrapTerminateComponent),
        typeof(WeaponSwingNumberComponent)
    };
}

/*
 * Gives combat entities typed access to every component declared for them: one fixed slot index
 * per component, flag properties for the field-less ones, and a getter, a has-check and Add,
 * Replace and Remove methods for the ones that carry data. Data methods get an instance from
 * CreateComponent, fill every field and pass it to the Entitas AddComponent or ReplaceComponent
 * call with the matching index. Readers and writers of a component must therefore agree on that
 * index. Flag properties go through SetFlag, which skips redundant changes and attaches either a
 * pooled instance or one static shared instance. The single-listener helpers build on the replace
 * and remove methods, so adding or dropping one listener still raises a component change.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Code that only knows one of the listed interfaces can still be handed a CombatEntity. Several of
/// those interfaces are named after components whose members appear below, such as position, timer
/// and spell slot.
/// </summary>
public sealed class CombatEntity : Entity, IAttackRangeEntity, IAttackTellEntity, ICleanupEntity, IDashAttackEntity, IDestroyedEntity, IPositionEntity, IProjectileStatsEntity, ISpellDataEntity, ISpellSlotEntity, ITimerCompleteEntity, ITimerEntity, IMultiCleanupEntity, IEntity, IAERC {

    /// <summary>
    /// Slot indices run from 0 to 46 without gaps, giving 47 slots. Every Has, Get, Add, Replace
    /// and Remove call for a component passes its constant, so renumbering one entry moves every
    /// use of that component to a different slot.
    /// </summary>
    const int AttackIndex = 0;
    const int AttackHitIndex = 1;
    const int AttackRangeIndex = 2;
    const int AttackTellIndex = 3;
    const int CamShakeIntensityIndex = 4;
    const int CleanupIndex = 5;
    const int ColliderIndex = 6;
    const int CombatDestroyedListenerIndex = 7;
    const int CriticalHitIndex = 8;
    const int DamageIndex = 9;
    const int DamageTextIndex = 10;
    const int DamageTypeIndex = 11;
    const int DashAttackIndex = 12;
    const int DashAttackHitIndex = 13;
    const int DestroyedIndex = 14;
    const int ElementalTypeIndex = 15;
    const int HealIndex = 16;
    const int ManaRegenIndex = 17;
    const int PositionIndex = 18;
    const int ProjectileHitIndex = 19;
    const int ProjectileStatsIndex = 20;
    const int SensedByIndex = 21;
    const int SensorIndex = 22;
    const int SourceIndex = 23;
    const int SpellAreaCommandIndex = 24;
    const int SpellAreaEffectIndex = 25;
    const int SpellCasterStatsIndex = 26;
    const int SpellCommandIndex = 27;
    const int SpellIndex = 28;
    const int SpellDataIndex = 29;
    const int SpellEffectProcessedIndex = 30;
    const int SpellHitIndex = 31;
    const int SpellInstantEffectIndex = 32;
    const int SpellLevelIndex = 33;
    const int SpellOverTimeEffectIndex = 34;
    const int SpellPositionIndex = 35;
    const int SpellRemoveEffectIndex = 36;
    const int SpellSlotIndex = 37;
    const int SpellStatModifierIndex = 38;
    const int SpellStatusStackIndex = 39;
    const int SpellTicksIndex = 40;
    const int SpellViewControllerIndex = 41;
    const int TargetIndex = 42;
    const int TimerCompleteIndex = 43;
    const int TimerIndex = 44;
    const int TrapTerminateIndex = 45;
    const int WeaponSwingNumberIndex = 46;

    /// <summary>
    /// One instance per flag component, shared by every CombatEntity. This works only because the
    /// flag classes have no fields. Adding a field to one of them would make that value common to
    /// all entities using the shared instance.
    /// </summary>
    static readonly AttackComponent attackComponent = new AttackComponent();
    static readonly AttackHitComponent attackHitComponent = new AttackHitComponent();
    static readonly CleanupComponent cleanupComponent = new CleanupComponent();
    static readonly CriticalHitComponent criticalHitComponent = new CriticalHitComponent();
    static readonly DamageTextComponent damageTextComponent = new DamageTextComponent();
    static readonly DashAttackComponent dashAttackComponent = new DashAttackComponent();
    static readonly DashAttackHitComponent dashAttackHitComponent = new DashAttackHitComponent();
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    static readonly ProjectileHitComponent projectileHitComponent = new ProjectileHitComponent();
    static readonly SpellAreaEffectComponent spellAreaEffectComponent = new SpellAreaEffectComponent();
    static readonly SpellCommandComponent spellCommandComponent = new SpellCommandComponent();
    static readonly SpellComponent spellComponent = new SpellComponent();
    static readonly SpellEffectProcessed spellEffectProcessedComponent = new SpellEffectProcessed();
    static readonly SpellHitComponent spellHitComponent = new SpellHitComponent();
    static readonly SpellRemoveEffectComponent spellRemoveEffectComponent = new SpellRemoveEffectComponent();
    static readonly TimerCompleteComponent timerCompleteComponent = new TimerCompleteComponent();
    static readonly TrapTerminateComponent trapTerminateComponent = new TrapTerminateComponent();

    public CombatEntity() {
    }

    /// <summary>
    /// Turns a flag on or off only when the requested state differs from the current one. Setting
    /// true twice, or false on an absent flag, therefore never reaches AddComponent or
    /// RemoveComponent in the wrong state. When turning a flag on, it prefers an instance popped
    /// from the component's pool and falls back to the shared static one. Example: isAttack = true
    /// with an empty pool adds attackComponent; a second isAttack = true returns at the first
    /// check; isAttack = false then removes it.
    /// </summary>
    void SetFlag(int index, bool value, IComponent sharedComponent) {
        if (value == HasComponent(index)) {
            return;
        }
        if (value) {
            var componentPool = GetComponentPool(index);
            var component = componentPool.Count > 0 ? componentPool.Pop() : sharedComponent;
            AddComponent(index, component);
        } else {
            RemoveComponent(index);
        }
    }

    /// <summary>
    /// Reading asks whether slot 0 is filled. Writing goes through SetFlag, so this and every other
    /// flag property is idempotent.
    /// </summary>
    public bool isAttack {
        get { return HasComponent(AttackIndex); }
        set { SetFlag(AttackIndex, value, attackComponent); }
    }

    public bool isAttackHit {
        get { return HasComponent(AttackHitIndex); }
        set { SetFlag(AttackHitIndex, value, attackHitComponent); }
    }

    /// <summary>
    /// The getter casts whatever sits in the slot without checking presence, so test hasAttackRange
    /// first; Entitas raises an error when the slot is empty.
    /// </summary>
    public AttackRangeComponent attackRange { get { return (AttackRangeComponent)GetComponent(AttackRangeIndex); } }
    public bool hasAttackRange { get { return HasComponent(AttackRangeIndex); } }

    /// <summary>
    /// AddComponent expects an empty slot, and Entitas throws if a range is already attached. Use
    /// ReplaceAttackRange when the entity may already have one.
    /// </summary>
    public void AddAttackRange(float newValue) {
        // CreateComponent may return a pooled instance that still holds an old value, which is why
        // the field is written before the component is attached. A new field added to a component
        // must be set here too.
        var component = (AttackRangeComponent)CreateComponent(AttackRangeIndex, typeof(AttackRangeComponent));
        component.value = newValue;
        AddComponent(AttackRangeIndex, component);
    }

    /// <summary>
    /// Replace fills an empty slot as well as an occupied one. On an occupied slot it swaps in a
    /// new instance rather than editing the old one, so Entitas reports a replacement.
    /// </summary>
    public void ReplaceAttackRange(float newValue) {
        var component = (AttackRangeComponent)CreateComponent(AttackRangeIndex, typeof(AttackRangeComponent));
        component.value = newValue;
        ReplaceComponent(AttackRangeIndex, component);
    }

    /// <summary>
    /// Removal expects the component to be present, and Entitas throws on an empty slot. Unlike the
    /// flag setters, nothing here checks first.
    /// </summary>
    public void RemoveAttackRange() {
        RemoveComponent(AttackRangeIndex);
    }

    public AttackTellComponent attackTell { get { return (AttackTellComponent)GetComponent(AttackTellIndex); } }
    public bool hasAttackTell { get { return HasComponent(AttackTellIndex); } }

    /// <summary>
    /// The tell value is stored as passed, with no checks in this class.
    /// </summary>
    public void AddAttackTell(AttackTell newValue) {
        var component = (AttackTellComponent)CreateComponent(AttackTellIndex, typeof(AttackTellComponent));
        component.value = newValue;
        AddComponent(AttackTellIndex, component);
    }

    public void ReplaceAttackTell(AttackTell newValue) {
        var component = (AttackTellComponent)CreateComponent(AttackTellIndex, typeof(AttackTellComponent));
        component.value = newValue;
        ReplaceComponent(AttackTellIndex, component);
    }

    public void RemoveAttackTell() {
        RemoveComponent(AttackTellIndex);
    }

    public CamShakeIntensityComponent camShakeIntensity { get { return (CamShakeIntensityComponent)GetComponent(CamShakeIntensityIndex); } }
    public bool hasCamShakeIntensity { get { return HasComponent(CamShakeIntensityIndex); } }

    /// <summary>
    /// The shake level is an int stored without range checks, so zero or negative levels are
    /// accepted here.
    /// </summary>
    public void AddCamShakeIntensity(int newLevel) {
        var component = (CamShakeIntensityComponent)CreateComponent(CamShakeIntensityIndex, typeof(CamShakeIntensityComponent));
        component.level = newLevel;
        AddComponent(CamShakeIntensityIndex, component);
    }

    public void ReplaceCamShakeIntensity(int newLevel) {
        var component = (CamShakeIntensityComponent)CreateComponent(CamShakeIntensityIndex, typeof(CamShakeIntensityComponent));
        component.level = newLevel;
        ReplaceComponent(CamShakeIntensityIndex, component);
    }

    public void RemoveCamShakeIntensity() {
        RemoveComponent(CamShakeIntensityIndex);
    }

    /// <summary>
    /// Behaves like the is-prefixed flags; only the property name differs, because of FlagPrefix on
    /// CleanupComponent.
    /// </summary>
    public bool markedForCleanup {
        get { return HasComponent(CleanupIndex); }
        set { SetFlag(CleanupIndex, value, cleanupComponent); }
    }

    public ColliderComponent collider { get { return (ColliderComponent)GetComponent(ColliderIndex); } }
    public bool hasCollider { get { return HasComponent(ColliderIndex); } }

    /// <summary>
    /// ColliderComponent's value carries an EntityIndex, so Add, Replace and Remove here also
    /// change which entities a lookup by that collider returns.
    /// </summary>
    public void AddCollider(Collider2D newValue) {
        var component = (ColliderComponent)CreateComponent(ColliderIndex, typeof(ColliderComponent));
        component.value = newValue;
        AddComponent(ColliderIndex, component);
    }

    public void ReplaceCollider(Collider2D newValue) {
        var component = (ColliderComponent)CreateComponent(ColliderIndex, typeof(ColliderComponent));
        component.value = newValue;
        ReplaceComponent(ColliderIndex, component);
    }

    public void RemoveCollider() {
        RemoveComponent(ColliderIndex);
    }

    /// <summary>
    /// The component holds its listener list by reference. The single-listener helpers further down
    /// edit that same list and then replace the component so the change is announced.
    /// </summary>
    public CombatDestroyedListenerComponent combatDestroyedListener { get { return (CombatDestroyedListenerComponent)GetComponent(CombatDestroyedListenerIndex); } }
    public bool hasCombatDestroyedListener { get { return HasComponent(CombatDestroyedListenerIndex); } }

    /// <summary>
    /// The list passed in becomes the component's list without copying, so later edits by the
    /// caller change this entity's listeners too.
    /// </summary>
    public void AddCombatDestroyedListener(List<ICombatDestroyedListener> newValue) {
        var component = (CombatDestroyedListenerComponent)CreateComponent(CombatDestroyedListenerIndex, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(CombatDestroyedListenerIndex, component);
    }

    public void ReplaceCombatDestroyedListener(List<ICombatDestroyedListener> newValue) {
        var component = (CombatDestroyedListenerComponent)CreateComponent(CombatDestroyedListenerIndex, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(CombatDestroyedListenerIndex, component);
    }

    public void RemoveCombatDestroyedListener() {
        RemoveComponent(CombatDestroyedListenerIndex);
    }

    /// <summary>
    /// Appends to the existing list when there is one, otherwise starts a new list. It then
    /// replaces the component so a change event fires even though the list object is the same.
    /// Adding the same listener twice stores it twice. Example: with listeners [A], adding B leaves
    /// [A, B] in the same list and re-attaches it through ReplaceCombatDestroyedListener.
    /// </summary>
    public void AddCombatDestroyedListener(ICombatDestroyedListener value) {
        var listeners = hasCombatDestroyedListener
            ? combatDestroyedListener.value
            : new List<ICombatDestroyedListener>();
        listeners.Add(value);
        ReplaceCombatDestroyedListener(listeners);
    }

    /// <summary>
    /// The component must be present, since its getter is read without a has-check. List.Remove
    /// drops only the first match and does nothing when the listener is absent; the component is
    /// still replaced or removed afterwards. Example: removing A from [A] leaves zero entries, so
    /// the component is removed. With removeComponentWhenEmpty false, the empty list is kept and
    /// re-attached instead.
    /// </summary>
    public void RemoveCombatDestroyedListener(ICombatDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = combatDestroyedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCombatDestroyedListener();
        } else {
            ReplaceCombatDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Setting this flag allocates nothing, since it reuses a pooled or shared instance.
    /// </summary>
    public bool isCriticalHit {
        get { return HasComponent(CriticalHitIndex); }
        set { SetFlag(CriticalHitIndex, value, criticalHitComponent); }
    }

    public DamageComponent damage { get { return (DamageComponent)GetComponent(DamageIndex); } }
    public bool hasDamage { get { return HasComponent(DamageIndex); } }

    /// <summary>
    /// Damage is a plain int with no sign or size check, so a negative value is stored as is.
    /// </summary>
    public void AddDamage(int newValue) {
        var component = (DamageComponent)CreateComponent(DamageIndex, typeof(DamageComponent));
        component.value = newValue;
        AddComponent(DamageIndex, component);
    }

    public void ReplaceDamage(int newValue) {
        var component = (DamageComponent)CreateComponent(DamageIndex, typeof(DamageComponent));
        component.value = newValue;
        ReplaceComponent(DamageIndex, component);
    }

    public void RemoveDamage() {
        RemoveComponent(DamageIndex);
    }

    /// <summary>
    /// Setting this flag touches only this entity's slot and looks at no other entity.
    /// </summary>
    public bool isDamageText {
        get { return HasComponent(DamageTextIndex); }
        set { SetFlag(DamageTextIndex, value, damageTextComponent); }
    }

    /// <summary>
    /// DamageType sits in its own slot, apart from Damage, so an entity can carry either one alone.
    /// </summary>
    public DamageTypeComponent damageType { get { return (DamageTypeComponent)GetComponent(DamageTypeIndex); } }
    public bool hasDamageType { get { return HasComponent(DamageTypeIndex); } }

    public void AddDamageType(DamageType newValue) {
        var component = (DamageTypeComponent)CreateComponent(DamageTypeIndex, typeof(DamageTypeComponent));
        component.value = newValue;
        AddComponent(DamageTypeIndex, component);
    }

    public void ReplaceDamageType(DamageType newValue) {
        var component = (DamageTypeComponent)CreateComponent(DamageTypeIndex, typeof(DamageTypeComponent));
        component.value = newValue;
        ReplaceComponent(DamageTypeIndex, component);
    }

    public void RemoveDamageType() {
        RemoveComponent(DamageTypeIndex);
    }

    /// <summary>
    /// DashAttack and DashAttackHit are independent flags; setting one leaves the other as it is.
    /// </summary>
    public bool isDashAttack {
        get { return HasComponent(DashAttackIndex); }
        set { SetFlag(DashAttackIndex, value, dashAttackComponent); }
    }

    public bool isDashAttackHit {
        get { return HasComponent(DashAttackHitIndex); }
        set { SetFlag(DashAttackHitIndex, value, dashAttackHitComponent); }
    }

    /// <summary>
    /// Setting isDestroyed only attaches a flag component; the setter does not itself destroy or
    /// release the entity.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(DestroyedIndex); }
        set { SetFlag(DestroyedIndex, value, destroyedComponent); }
    }

    /// <summary>
    /// Kept in its own slot, apart from the elementalType field inside ProjectileStatsComponent.
    /// This class does not keep the two in step.
    /// </summary>
    public ElementalTypeComponent elementalType { get { return (ElementalTypeComponent)GetComponent(ElementalTypeIndex); } }
    public bool hasElementalType { get { return HasComponent(ElementalTypeIndex); } }

    public void AddElementalType(ElementalType newValue) {
        var component = (ElementalTypeComponent)CreateComponent(ElementalTypeIndex, typeof(ElementalTypeComponent));
        component.value = newValue;
        AddComponent(ElementalTypeIndex, component);
    }

    public void ReplaceElementalType(ElementalType newValue) {
        var component = (ElementalTypeComponent)CreateComponent(ElementalTypeIndex, typeof(ElementalTypeComponent));
        component.value = newValue;
        ReplaceComponent(ElementalTypeIndex, component);
    }

    public void RemoveElementalType() {
        RemoveComponent(ElementalTypeIndex);
    }

    /// <summary>
    /// Heal and Damage occupy separate slots, so one entity may hold both values at once.
    /// </summary>
    public HealComponent heal { get { return (HealComponent)GetComponent(HealIndex); } }
    public bool hasHeal { get { return HasComponent(HealIndex); } }

    public void AddHeal(int newValue) {
        var component = (HealComponent)CreateComponent(HealIndex, typeof(HealComponent));
        component.value = newValue;
        AddComponent(HealIndex, component);
    }

    public void ReplaceHeal(int newValue) {
        var component = (HealComponent)CreateComponent(HealIndex, typeof(HealComponent));
        component.value = newValue;
        ReplaceComponent(HealIndex, component);
    }

    public void RemoveHeal() {
        RemoveComponent(HealIndex);
    }

    public ManaRegenComponent manaRegen { get { return (ManaRegenComponent)GetComponent(ManaRegenIndex); } }
    public bool hasManaRegen { get { return HasComponent(ManaRegenIndex); } }

    /// <summary>
    /// The regen amount is an int stored without bounds.
    /// </summary>
    public void AddManaRegen(int newValue) {
        var component = (ManaRegenComponent)CreateComponent(ManaRegenIndex, typeof(ManaRegenComponent));
        component.value = newValue;
        AddComponent(ManaRegenIndex, component);
    }

    public void ReplaceManaRegen(int newValue) {
        var component = (ManaRegenComponent)CreateComponent(ManaRegenIndex, typeof(ManaRegenComponent));
        component.value = newValue;
        ReplaceComponent(ManaRegenIndex, component);
    }

    public void RemoveManaRegen() {
        RemoveComponent(ManaRegenIndex);
    }

    /// <summary>
    /// Position and SpellPosition are separate components with separate Vector3 values. Updating
    /// one leaves the other unchanged.
    /// </summary>
    public PositionComponent position { get { return (PositionComponent)GetComponent(PositionIndex); } }
    public bool hasPosition { get { return HasComponent(PositionIndex); } }

    public void AddPosition(Vector3 newValue) {
        var component = (PositionComponent)CreateComponent(PositionIndex, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(PositionIndex, component);
    }

    /// <summary>
    /// Vector3 is a struct, so the component keeps its own copy of the passed position.
    /// </summary>
    public void ReplacePosition(Vector3 newValue) {
        var component = (PositionComponent)CreateComponent(PositionIndex, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(PositionIndex, component);
    }

    public void RemovePosition() {
        RemoveComponent(PositionIndex);
    }

    /// <summary>
    /// An independent flag; it has no link to ProjectileStats, so either may be present without the
    /// other.
    /// </summary>
    public bool isProjectileHit {
        get { return HasComponent(ProjectileHitIndex); }
        set { SetFlag(ProjectileHitIndex, value, projectileHitComponent); }
    }

    public ProjectileStatsComponent projectileStats { get { return (ProjectileStatsComponent)GetComponent(ProjectileStatsIndex); } }
    public bool hasProjectileStats { get { return HasComponent(ProjectileStatsIndex); } }

    /// <summary>
    /// The six arguments map one-to-one onto ProjectileStatsComponent's fields in declaration
    /// order. Because the instance may come from the pool, every field is set on each call,
    /// including the percentage rates when usePercentageDamage is false.
    /// </summary>
    public void AddProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var component = (ProjectileStatsComponent)CreateComponent(ProjectileStatsIndex, typeof(ProjectileStatsComponent));
        component.damage = newDamage;
        component.damageBuff = newDamageBuff;
        component.usePercentageDamage = newUsePercentageDamage;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.percentageDamageToEnemy = newPercentageDamageToEnemy;
        component.elementalType = newElementalType;
        AddComponent(ProjectileStatsIndex, component);
    }

    /// <summary>
    /// To change one stat, callers pass the other five back from projectileStats, because every
    /// field is overwritten here.
    /// </summary>
    public void ReplaceProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var component = (ProjectileStatsComponent)CreateComponent(ProjectileStatsIndex, typeof(ProjectileStatsComponent));
        component.damage = newDamage;
        component.damageBuff = newDamageBuff;
        component.usePercentageDamage = newUsePercentageDamage;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.percentageDamageToEnemy = newPercentageDamageToEnemy;
        component.elementalType = newElementalType;
        ReplaceComponent(ProjectileStatsIndex, component);
    }

    public void RemoveProjectileStats() {
        RemoveComponent(ProjectileStatsIndex);
    }

    /// <summary>
    /// The target field is indexed, so replacing this component also moves the entity to the new
    /// target's key in that index.
    /// </summary>
    public SensedByComponent sensedBy { get { return (SensedByComponent)GetComponent(SensedByIndex); } }
    public bool hasSensedBy { get { return HasComponent(SensedByIndex); } }

    /// <summary>
    /// The sources list is kept by reference, as with the listener list, so in-place edits raise no
    /// event.
    /// </summary>
    public void AddSensedBy(GameEntity newTarget, List<GameEntity> newSources) {
        var component = (SensedByComponent)CreateComponent(SensedByIndex, typeof(SensedByComponent));
        component.target = newTarget;
        component.sources = newSources;
        AddComponent(SensedByIndex, component);
    }

    public void ReplaceSensedBy(GameEntity newTarget, List<GameEntity> newSources) {
        var component = (SensedByComponent)CreateComponent(SensedByIndex, typeof(SensedByComponent));
        component.target = newTarget;
        component.sources = newSources;
        ReplaceComponent(SensedByIndex, component);
    }

    public void RemoveSensedBy() {
        RemoveComponent(SensedByIndex);
    }

    public SensorComponent sensor { get { return (SensorComponent)GetComponent(SensorIndex); } }
    public bool hasSensor { get { return HasComponent(SensorIndex); } }

    /// <summary>
    /// Mirrors AddSensedBy with source and targets. Nothing in this class updates a SensedBy
    /// component when a sensor changes.
    /// </summary>
    public void AddSensor(GameEntity newSource, List<GameEntity> newTargets) {
        var component = (SensorComponent)CreateComponent(SensorIndex, typeof(SensorComponent));
        component.source = newSource;
        component.targets = newTargets;
        AddComponent(SensorIndex, component);
    }

    public void ReplaceSensor(GameEntity newSource, List<GameEntity> newTargets) {
        var component = (SensorComponent)CreateComponent(SensorIndex, typeof(SensorComponent));
        component.source = newSource;
        component.targets = newTargets;
        ReplaceComponent(SensorIndex, component);
    }

    public void RemoveSensor() {
        RemoveComponent(SensorIndex);
    }

    /// <summary>
    /// Source holds an entity reference, but no entity index is declared for it, unlike Target.
    /// </summary>
    public SourceComponent source { get { return (SourceComponent)GetComponent(SourceIndex); } }
    public bool hasSource { get { return HasComponent(SourceIndex); } }

    public void AddSource(GameEntity newValue) {
        var component = (SourceComponent)CreateComponent(SourceIndex, typeof(SourceComponent));
        component.value = newValue;
        AddComponent(SourceIndex, component);
    }

    public void ReplaceSource(GameEntity newValue) {
        var component = (SourceComponent)CreateComponent(SourceIndex, typeof(SourceComponent));
        component.value = newValue;
        ReplaceComponent(SourceIndex, component);
    }

    public void RemoveSource() {
        RemoveComponent(SourceIndex);
    }

    public SpellAreaCommandComponent spellAreaCommand { get { return (SpellAreaCommandComponent)GetComponent(SpellAreaCommandIndex); } }
    public bool hasSpellAreaCommand { get { return HasComponent(SpellAreaCommandIndex); } }

    /// <summary>
    /// The enter flag is the component's only field. Replacing it with the opposite bool swaps in a
    /// new instance rather than editing the old one.
    /// </summary>
    public void AddSpellAreaCommand(bool newEnter) {
        var component = (SpellAreaCommandComponent)CreateComponent(SpellAreaCommandIndex, typeof(SpellAreaCommandComponent));
        component.enter = newEnter;
        AddComponent(SpellAreaCommandIndex, component);
    }

    public void ReplaceSpellAreaCommand(bool newEnter) {
        var component = (SpellAreaCommandComponent)CreateComponent(SpellAreaCommandIndex, typeof(SpellAreaCommandComponent));
        component.enter = newEnter;
        ReplaceComponent(SpellAreaCommandIndex, component);
    }

    public void RemoveSpellAreaCommand() {
        RemoveComponent(SpellAreaCommandIndex);
    }

    /// <summary>
    /// Flag kept apart from SpellAreaCommand, so the area command and the area effect can be
    /// present independently.
    /// </summary>
    public bool isSpellAreaEffect {
        get { return HasComponent(SpellAreaEffectIndex); }
        set { SetFlag(SpellAreaEffectIndex, value, spellAreaEffectComponent); }
    }

    public SpellCasterStatsComponent spellCasterStats { get { return (SpellCasterStatsComponent)GetComponent(SpellCasterStatsIndex); } }
    public bool hasSpellCasterStats { get { return HasComponent(SpellCasterStatsIndex); } }

    /// <summary>
    /// The nine int arguments are assigned in field order. Swapping two at a call site still
    /// compiles and stores them in the wrong fields; for example, an ice value in the second
    /// position becomes fireElementBuff.
    /// </summary>
    public void AddSpellCasterStats(int newMagicStat, int newFireElementBuff, int newIceElementBuff, int newLightningElementBuff, int newArcaneElementBuff, int newPhysicalBuff, int newHealingBuff, int newRoyalElementBuff, int newMagicBuff) {
        var component = (SpellCasterStatsComponent)CreateComponent(SpellCasterStatsIndex, typeof(SpellCasterStatsComponent));
        component.magicStat = newMagicStat;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalBuff = newPhysicalBuff;
        component.healingBuff = newHealingBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.magicBuff = newMagicBuff;
        AddComponent(SpellCasterStatsIndex, component);
    }

    public void ReplaceSpellCasterStats(int newMagicStat, int newFireElementBuff, int newIceElementBuff, int newLightningElementBuff, int newArcaneElementBuff, int newPhysicalBuff, int newHealingBuff, int newRoyalElementBuff, int newMagicBuff) {
        var component = (SpellCasterStatsComponent)CreateComponent(SpellCasterStatsIndex, typeof(SpellCasterStatsComponent));
        component.magicStat = newMagicStat;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalBuff = newPhysicalBuff;
        component.healingBuff = newHealingBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.magicBuff = newMagicBuff;
        ReplaceComponent(SpellCasterStatsIndex, component);
    }

    public void RemoveSpellCasterStats() {
        RemoveComponent(SpellCasterStatsIndex);
    }

    public bool isSpellCommand {
        get { return HasComponent(SpellCommandIndex); }
        set { SetFlag(SpellCommandIndex, value, spellCommandComponent); }
    }

    /// <summary>
    /// isSpell and isSpellCommand use different slots, so an entity may have either, both or
    /// neither.
    /// </summary>
    public bool isSpell {
        get { return HasComponent(SpellIndex); }
        set { SetFlag(SpellIndex, value, spellComponent); }
    }

    public SpellDataComponent spellData { get { return (SpellDataComponent)GetComponent(SpellDataIndex); } }
    public bool hasSpellData { get { return HasComponent(SpellDataIndex); } }

    /// <summary>
    /// Only the data field is set. Level, slot, position and effects each live in their own
    /// components.
    /// </summary>
    public void AddSpellData(SpellData newData) {
        var component = (SpellDataComponent)CreateComponent(SpellDataIndex, typeof(SpellDataComponent));
        component.data = newData;
        AddComponent(SpellDataIndex, component);
    }

    public void ReplaceSpellData(SpellData newData) {
        var component = (SpellDataComponent)CreateComponent(SpellDataIndex, typeof(SpellDataComponent));
        component.data = newData;
        ReplaceComponent(SpellDataIndex, component);
    }

    public void RemoveSpellData() {
        RemoveComponent(SpellDataIndex);
    }

    /// <summary>
    /// The flag class is named SpellEffectProcessed without the usual suffix, but it is handled
    /// like the other flags through SpellEffectProcessedIndex.
    /// </summary>
    public bool isSpellEffectProcessed {
        get { return HasComponent(SpellEffectProcessedIndex); }
        set { SetFlag(SpellEffectProcessedIndex, value, spellEffectProcessedComponent); }
    }

    /// <summary>
    /// An independent flag in its own slot; setting it does not touch the other hit flags.
    /// </summary>
    public bool isSpellHit {
        get { return HasComponent(SpellHitIndex); }
        set { SetFlag(SpellHitIndex, value, spellHitComponent); }
    }

    public SpellInstantEffectComponent spellInstantEffect { get { return (SpellInstantEffectComponent)GetComponent(SpellInstantEffectIndex); } }
    public bool hasSpellInstantEffect { get { return HasComponent(SpellInstantEffectIndex); } }

    /// <summary>
    /// Instant and over-time effects occupy different slots, so one entity may hold both.
    /// </summary>
    public void AddSpellInstantEffect(InstantEffect newValue) {
        var component = (SpellInstantEffectComponent)CreateComponent(SpellInstantEffectIndex, typeof(SpellInstantEffectComponent));
        component.value = newValue;
        AddComponent(SpellInstantEffectIndex, component);
    }

    public void ReplaceSpellInstantEffect(InstantEffect newValue) {
        var component = (SpellInstantEffectComponent)CreateComponent(SpellInstantEffectIndex, typeof(SpellInstantEffectComponent));
        component.value = newValue;
        ReplaceComponent(SpellInstantEffectIndex, component);
    }

    public void RemoveSpellInstantEffect() {
        RemoveComponent(SpellInstantEffectIndex);
    }

    public SpellLevelComponent spellLevel { get { return (SpellLevelComponent)GetComponent(SpellLevelIndex); } }
    public bool hasSpellLevel { get { return HasComponent(SpellLevelIndex); } }

    /// <summary>
    /// The level is stored as given; nothing here limits it to a range.
    /// </summary>
    public void AddSpellLevel(int newValue) {
        var component = (SpellLevelComponent)CreateComponent(SpellLevelIndex, typeof(SpellLevelComponent));
        component.value = newValue;
        AddComponent(SpellLevelIndex, component);
    }

    public void ReplaceSpellLevel(int newValue) {
        var component = (SpellLevelComponent)CreateComponent(SpellLevelIndex, typeof(SpellLevelComponent));
        component.value = newValue;
        ReplaceComponent(SpellLevelIndex, component);
    }

    public void RemoveSpellLevel() {
        RemoveComponent(SpellLevelIndex);
    }

    public SpellOverTimeEffectComponent spellOverTimeEffect { get { return (SpellOverTimeEffectComponent)GetComponent(SpellOverTimeEffectIndex); } }
    public bool hasSpellOverTimeEffect { get { return HasComponent(SpellOverTimeEffectIndex); } }

    public void AddSpellOverTimeEffect(OverTimeEffect newValue) {
        var component = (SpellOverTimeEffectComponent)CreateComponent(SpellOverTimeEffectIndex, typeof(SpellOverTimeEffectComponent));
        component.value = newValue;
        AddComponent(SpellOverTimeEffectIndex, component);
    }

    public void ReplaceSpellOverTimeEffect(OverTimeEffect newValue) {
        var component = (SpellOverTimeEffectComponent)CreateComponent(SpellOverTimeEffectIndex, typeof(SpellOverTimeEffectComponent));
        component.value = newValue;
        ReplaceComponent(SpellOverTimeEffectIndex, component);
    }

    public void RemoveSpellOverTimeEffect() {
        RemoveComponent(SpellOverTimeEffectIndex);
    }

    public SpellPositionComponent spellPosition { get { return (SpellPositionComponent)GetComponent(SpellPositionIndex); } }
    public bool hasSpellPosition { get { return HasComponent(SpellPositionIndex); } }

    public void AddSpellPosition(Vector3 newValue) {
        var component = (SpellPositionComponent)CreateComponent(SpellPositionIndex, typeof(SpellPositionComponent));
        component.value = newValue;
        AddComponent(SpellPositionIndex, component);
    }

    public void ReplaceSpellPosition(Vector3 newValue) {
        var component = (SpellPositionComponent)CreateComponent(SpellPositionIndex, typeof(SpellPositionComponent));
        component.value = newValue;
        ReplaceComponent(SpellPositionIndex, component);
    }

    public void RemoveSpellPosition() {
        RemoveComponent(SpellPositionIndex);
    }

    /// <summary>
    /// A flag with no data; its presence alone is what the setter records.
    /// </summary>
    public bool isSpellRemoveEffect {
        get { return HasComponent(SpellRemoveEffectIndex); }
        set { SetFlag(SpellRemoveEffectIndex, value, spellRemoveEffectComponent); }
    }

    public SpellSlotComponent spellSlot { get { return (SpellSlotComponent)GetComponent(SpellSlotIndex); } }
    public bool hasSpellSlot { get { return HasComponent(SpellSlotIndex); } }

    /// <summary>
    /// The slot number is an int with no range check.
    /// </summary>
    public void AddSpellSlot(int newValue) {
        var component = (SpellSlotComponent)CreateComponent(SpellSlotIndex, typeof(SpellSlotComponent));
        component.value = newValue;
        AddComponent(SpellSlotIndex, component);
    }

    public void ReplaceSpellSlot(int newValue) {
        var component = (SpellSlotComponent)CreateComponent(SpellSlotIndex, typeof(SpellSlotComponent));
        component.value = newValue;
        ReplaceComponent(SpellSlotIndex, component);
    }

    public void RemoveSpellSlot() {
        RemoveComponent(SpellSlotIndex);
    }

    public SpellStatModifierComponent spellStatModifier { get { return (SpellStatModifierComponent)GetComponent(SpellStatModifierIndex); } }
    public bool hasSpellStatModifier { get { return HasComponent(SpellStatModifierIndex); } }

    /// <summary>
    /// Only one modifier fits per entity; Replace discards the previous one rather than adding to
    /// it.
    /// </summary>
    public void AddSpellStatModifier(StatModifier newModifier) {
        var component = (SpellStatModifierComponent)CreateComponent(SpellStatModifierIndex, typeof(SpellStatModifierComponent));
        component.modifier = newModifier;
        AddComponent(SpellStatModifierIndex, component);
    }

    public void ReplaceSpellStatModifier(StatModifier newModifier) {
        var component = (SpellStatModifierComponent)CreateComponent(SpellStatModifierIndex, typeof(SpellStatModifierComponent));
        component.modifier = newModifier;
        ReplaceComponent(SpellStatModifierIndex, component);
    }

    public void RemoveSpellStatModifier() {
        RemoveComponent(SpellStatModifierIndex);
    }

    public SpellStatusStackComponent spellStatusStack { get { return (SpellStatusStackComponent)GetComponent(SpellStatusStackIndex); } }
    public bool hasSpellStatusStack { get { return HasComponent(SpellStatusStackIndex); } }

    /// <summary>
    /// The target is indexed. The entries list is kept by reference, so appending to it does not by
    /// itself raise a replace.
    /// </summary>
    public void AddSpellStatusStack(GameEntity newTarget, List<SpellStatusStackEntry> newEntries) {
        var component = (SpellStatusStackComponent)CreateComponent(SpellStatusStackIndex, typeof(SpellStatusStackComponent));
        component.target = newTarget;
        component.entries = newEntries;
        AddComponent(SpellStatusStackIndex, component);
    }

    public void ReplaceSpellStatusStack(GameEntity newTarget, List<SpellStatusStackEntry> newEntries) {
        var component = (SpellStatusStackComponent)CreateComponent(SpellStatusStackIndex, typeof(SpellStatusStackComponent));
        component.target = newTarget;
        component.entries = newEntries;
        ReplaceComponent(SpellStatusStackIndex, component);
    }

    public void RemoveSpellStatusStack() {
        RemoveComponent(SpellStatusStackIndex);
    }

    public SpellTicksComponent spellTicks { get { return (SpellTicksComponent)GetComponent(SpellTicksIndex); } }
    public bool hasSpellTicks { get { return HasComponent(SpellTicksIndex); } }

    /// <summary>
    /// value and remainingTicks are always set together.
    /// </summary>
    public void AddSpellTicks(int newValue, int newRemainingTicks) {
        var component = (SpellTicksComponent)CreateComponent(SpellTicksIndex, typeof(SpellTicksComponent));
        component.value = newValue;
        component.remainingTicks = newRemainingTicks;
        AddComponent(SpellTicksIndex, component);
    }

    /// <summary>
    /// To change one count, pass the other back. Example: ReplaceSpellTicks(spellTicks.value,
    /// spellTicks.remainingTicks - 1) takes 3 remaining down to 2 and keeps the total.
    /// </summary>
    public void ReplaceSpellTicks(int newValue, int newRemainingTicks) {
        var component = (SpellTicksComponent)CreateComponent(SpellTicksIndex, typeof(SpellTicksComponent));
        component.value = newValue;
        component.remainingTicks = newRemainingTicks;
        ReplaceComponent(SpellTicksIndex, component);
    }

    public void RemoveSpellTicks() {
        RemoveComponent(SpellTicksIndex);
    }

    public SpellViewControllerComponent spellViewController { get { return (SpellViewControllerComponent)GetComponent(SpellViewControllerIndex); } }
    public bool hasSpellViewController { get { return HasComponent(SpellViewControllerIndex); } }

    /// <summary>
    /// SpellViewControllerComponent is declared Unique; this method still only attaches the
    /// controller to this entity.
    /// </summary>
    public void AddSpellViewController(SpellViewController newValue) {
        var component = (SpellViewControllerComponent)CreateComponent(SpellViewControllerIndex, typeof(SpellViewControllerComponent));
        component.value = newValue;
        AddComponent(SpellViewControllerIndex, component);
    }

    public void ReplaceSpellViewController(SpellViewController newValue) {
        var component = (SpellViewControllerComponent)CreateComponent(SpellViewControllerIndex, typeof(SpellViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(SpellViewControllerIndex, component);
    }

    public void RemoveSpellViewController() {
        RemoveComponent(SpellViewControllerIndex);
    }

    public TargetComponent target { get { return (TargetComponent)GetComponent(TargetIndex); } }
    public bool hasTarget { get { return HasComponent(TargetIndex); } }

    /// <summary>
    /// TargetComponent's value is indexed, so entities can be looked up by the entity they target.
    /// Replacing the target moves this entity to the new key.
    /// </summary>
    public void AddTarget(GameEntity newValue) {
        var component = (TargetComponent)CreateComponent(TargetIndex, typeof(TargetComponent));
        component.value = newValue;
        AddComponent(TargetIndex, component);
    }

    public void ReplaceTarget(GameEntity newValue) {
        var component = (TargetComponent)CreateComponent(TargetIndex, typeof(TargetComponent));
        component.value = newValue;
        ReplaceComponent(TargetIndex, component);
    }

    public void RemoveTarget() {
        RemoveComponent(TargetIndex);
    }

    /// <summary>
    /// A flag set apart from the timer data; adding it neither removes nor changes the Timer
    /// component.
    /// </summary>
    public bool isTimerComplete {
        get { return HasComponent(TimerCompleteIndex); }
        set { SetFlag(TimerCompleteIndex, value, timerCompleteComponent); }
    }

    public TimerComponent timer { get { return (TimerComponent)GetComponent(TimerIndex); } }
    public bool hasTimer { get { return HasComponent(TimerIndex); } }

    /// <summary>
    /// Both fields are written on every call, because a pooled instance may still hold an older
    /// time or flag.
    /// </summary>
    public void AddTimer(float newRemainingTime, bool newUpdate) {
        var component = (TimerComponent)CreateComponent(TimerIndex, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        AddComponent(TimerIndex, component);
    }

    /// <summary>
    /// Even an unchanged time swaps in a new instance and raises a replace. Example:
    /// ReplaceTimer(timer.remainingTime - 0.5f, timer.update) takes 2.0 down to 1.5 and keeps the
    /// update flag.
    /// </summary>
    public void ReplaceTimer(float newRemainingTime, bool newUpdate) {
        var component = (TimerComponent)CreateComponent(TimerIndex, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        ReplaceComponent(TimerIndex, component);
    }

    public void RemoveTimer() {
        RemoveComponent(TimerIndex);
    }

    /// <summary>
    /// TrapTerminateComponent is Unique; this setter touches only this entity's slot.
    /// </summary>
    public bool isTrapTerminate {
        get { return HasComponent(TrapTerminateIndex); }
        set { SetFlag(TrapTerminateIndex, value, trapTerminateComponent); }
    }

    public WeaponSwingNumberComponent weaponSwingNumber { get { return (WeaponSwingNumberComponent)GetComponent(WeaponSwingNumberIndex); } }
    public bool hasWeaponSwingNumber { get { return HasComponent(WeaponSwingNumberIndex); } }

    /// <summary>
    /// The swing count is stored as given. Advancing it means replacing with value + 1, so 2
    /// becomes 3; nothing here wraps or bounds it.
    /// </summary>
    public void AddWeaponSwingNumber(int newValue) {
        var component = (WeaponSwingNumberComponent)CreateComponent(WeaponSwingNumberIndex, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        AddComponent(WeaponSwingNumberIndex, component);
    }

    public void ReplaceWeaponSwingNumber(int newValue) {
        var component = (WeaponSwingNumberComponent)CreateComponent(WeaponSwingNumberIndex, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        ReplaceComponent(WeaponSwingNumberIndex, component);
    }

    /// <summary>
    /// Like every Remove here, this does not check presence first, so test hasWeaponSwingNumber
    /// when the component may be missing.
    /// </summary>
    public void RemoveWeaponSwingNumber() {
        RemoveComponent(WeaponSwingNumberIndex);
    }
}

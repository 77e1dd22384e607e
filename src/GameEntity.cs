/*
 * Gives game entities a typed API over Entitas's indexed component storage, where each component
 * kind owns one fixed integer slot and every member below reads or writes only its own slot.
 * Data-free kinds appear as bool properties whose setter attaches or detaches the marker. Data
 * kinds get an accessor, a has-check and Add, Replace and Remove methods that fill a component
 * taken from that slot's pool before attaching it. Listener lists also get single-listener helpers
 * that edit the stored list and then re-attach it through Replace. Add throws on a filled slot,
 * and Remove and the accessors throw on an empty one, while Replace works either way.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using CatQuest;
using CatQuest.Data;
using CatQuest.Projectiles;
using Entitas;
using UnityEngine;

/// <summary>
/// Sealed, so none of these accessors can be overridden. Every member ends in the base class's
/// HasComponent, GetComponent, CreateComponent, AddComponent, ReplaceComponent or RemoveComponent,
/// called with a literal index. The long interface list lets code typed against any of those
/// interfaces receive this entity, so renaming a public member can break a contract it implements.
/// </summary>
public sealed class GameEntity : Entitas.Entity, IActiveEntity, IAttackRangeEntity, IAttackTellEntity, ICleanupEntity, IDashAttackEntity, IDestroyedEntity, IPositionEntity, IProjectileStatsEntity, ITimerCompleteEntity, ITimerEntity, IToBeActivatedEntity, IToBeDeactivatedEntity, IMultiCleanupEntity
{
    /// <summary>
    /// Marker pattern: the getter only tests whether slot 0 is filled. The setter does nothing when
    /// the requested state equals the current one, which matters because Entitas throws when adding
    /// to a filled slot or removing from an empty one. On true it prefers an instance popped from
    /// the slot's pool and falls back to the static instance. On false, RemoveComponent detaches
    /// the instance and Entitas pushes it back into that pool. Example: isActive = true twice adds
    /// once, and isActive = false on a fresh entity does nothing.
    /// </summary>
    public bool isActive { get { return HasComponent(0); } set { if (value != isActive) { var index = 0; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : activeComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    /// <summary>
    /// One shared instance is handed to any entity that sets the flag while slot 0's pool is empty,
    /// so many entities can hold the same object. Nothing in this class writes to it, so no
    /// per-entity state travels with it. If fields were ever added to ActiveComponent, they would
    /// be shared by every entity holding this instance.
    /// </summary>
    private static readonly ActiveComponent activeComponent = new ActiveComponent();
    /// <summary>
    /// Slot 1 is independent of slot 0. Setting isActiveForQuest never touches isActive, and an
    /// entity may carry either marker, both or neither.
    /// </summary>
    public bool isActiveForQuest { get { return HasComponent(1); } set { if (value != isActiveForQuest) { var index = 1; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : activeForQuestComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly ActiveForQuestComponent activeForQuestComponent = new ActiveForQuestComponent();
    /// <summary>
    /// Slot 3. Slot 2, which lies between this marker and the previous one, belongs to
    /// AIBehaviorComponent further down. Marker slots and data slots therefore interleave, and only
    /// the literal index, not the order of declaration, ties a property to its component.
    /// </summary>
    public bool isAIPlayer { get { return HasComponent(3); } set { if (value != isAIPlayer) { var index = 3; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : aIPlayerComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly AIPlayerComponent aIPlayerComponent = new AIPlayerComponent();
    /// <summary>
    /// Slot 9. The AttackCommand data sits separately at slot 8. Clearing the command leaves
    /// isAttacking as it was, and clearing isAttacking leaves any command in place.
    /// </summary>
    public bool isAttacking { get { return HasComponent(9); } set { if (value != isAttacking) { var index = 9; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : attackingComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly AttackingComponent attackingComponent = new AttackingComponent();
    /// <summary>
    /// Slots 20 and 21 are separate markers, and nothing here stops an entity from carrying both
    /// isCollectibleExp and isCollectibleGold. The amount itself lives apart from either, in
    /// CollectibleAmount at slot 19.
    /// </summary>
    public bool isCollectibleExp { get { return HasComponent(20); } set { if (value != isCollectibleExp) { var index = 20; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleExpComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly CollectibleExpComponent collectibleExpComponent = new CollectibleExpComponent();
    public bool isCollectibleGold { get { return HasComponent(21); } set { if (value != isCollectibleGold) { var index = 21; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleGoldComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly CollectibleGoldComponent collectibleGoldComponent = new CollectibleGoldComponent();
    /// <summary>
    /// When the pool for slot 23 holds an instance left by an earlier removal, that instance is
    /// reused before the static one. Either way the entity ends up with an empty marker of the same
    /// type, so callers cannot tell which object they got.
    /// </summary>
    public bool isCollectibleSpawnWithAnimation { get { return HasComponent(23); } set { if (value != isCollectibleSpawnWithAnimation) { var index = 23; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleSpawnWithAnimationComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly CollectibleSpawnWithAnimationComponent collectibleSpawnWithAnimationComponent = new CollectibleSpawnWithAnimationComponent();
    /// <summary>
    /// isCollectibleTaken (24) and isCollectibleSpawnWithAnimation (23) are toggled independently,
    /// and setting one never clears the other. Any rule that they must not both be set has to be
    /// kept by the callers.
    /// </summary>
    public bool isCollectibleTaken { get { return HasComponent(24); } set { if (value != isCollectibleTaken) { var index = 24; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleTakenComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly CollectibleTakenComponent collectibleTakenComponent = new CollectibleTakenComponent();
    /// <summary>
    /// Slot 26 carries no data. An entity flagged isController still needs each data component it
    /// uses, such as DamageTaken at 27, attached through that component's own Add or Replace call.
    /// </summary>
    public bool isController { get { return HasComponent(26); } set { if (value != isController) { var index = 26; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : controllerComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly ControllerComponent controllerComponent = new ControllerComponent();
    /// <summary>
    /// Setting isDashAttack (slot 30) does not create a ChargeComponent in slot 16. Read charge
    /// only after hasCharge is true, because the accessor throws on an empty slot.
    /// </summary>
    public bool isDashAttack { get { return HasComponent(30); } set { if (value != isDashAttack) { var index = 30; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : dashAttackComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly DashAttackComponent dashAttackComponent = new DashAttackComponent();
    /// <summary>
    /// isDespawned (35) and the DespawnCommand data (34) occupy different slots. Removing the
    /// command leaves this marker set, and setting the marker leaves hasDespawnCommand false.
    /// </summary>
    public bool isDespawned { get { return HasComponent(35); } set { if (value != isDespawned) { var index = 35; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : despawnedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly DespawnedComponent despawnedComponent = new DespawnedComponent();
    /// <summary>
    /// Slot 37. Setting isDestroyed only attaches a marker and does not call the entity's Destroy.
    /// The entity stays in its context and in any groups until other code removes it.
    /// </summary>
    public bool isDestroyed { get { return HasComponent(37); } set { if (value != isDestroyed) { var index = 37; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : destroyedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    /// <summary>
    /// Despite the past-tense name, the getter reports whether FacingRightComponent is in slot 42
    /// now, and no earlier state is recorded. The Vector2 facing at slot 41 is stored separately,
    /// so the two can disagree unless callers keep them in step.
    /// </summary>
    public bool wasFacingRight { get { return HasComponent(42); } set { if (value != wasFacingRight) { var index = 42; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : facingRightComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly FacingRightComponent facingRightComponent = new FacingRightComponent();
    /// <summary>
    /// isGridElement (46) and isMovingGridElement (74) are independent markers. The layer number
    /// lives in GridState at slot 47, which must be added on its own.
    /// </summary>
    public bool isGridElement { get { return HasComponent(46); } set { if (value != isGridElement) { var index = 46; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : gridElementComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly GridElementComponent gridElementComponent = new GridElementComponent();
    /// <summary>
    /// Slot 51. Because of the equality guard, writing the value the entity already has raises no
    /// add or remove event. Assigning false to an entity that never had the marker therefore
    /// produces no notification at all.
    /// </summary>
    public bool isHideMonsterTracker { get { return HasComponent(51); } set { if (value != isHideMonsterTracker) { var index = 51; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : hideMonsterTrackerComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly HideMonsterTrackerComponent hideMonsterTrackerComponent = new HideMonsterTrackerComponent();
    /// <summary>
    /// isHit at slot 52 is a bare marker. Hit amounts and element are kept in other slots, such as
    /// DamageTaken at 27 and ElementalHit at 38, each attached through its own call.
    /// </summary>
    public bool isHit { get { return HasComponent(52); } set { if (value != isHit) { var index = 52; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : hitComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly HitComponent hitComponent = new HitComponent();
    /// <summary>
    /// Slot 54. The two listener lists at 55 and 56 are separate components. Toggling this marker
    /// neither creates nor removes them, and nothing in this class calls the listeners they hold.
    /// </summary>
    public bool isInCombatMode { get { return HasComponent(54); } set { if (value != isInCombatMode) { var index = 54; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : inCombatModeComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly InCombatModeComponent inCombatModeComponent = new InCombatModeComponent();
    /// <summary>
    /// isKilled (58) is independent of Health (49). A health value of zero does not set this
    /// marker, and setting the marker does not change health.
    /// </summary>
    public bool isKilled { get { return HasComponent(58); } set { if (value != isKilled) { var index = 58; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : killedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly KilledComponent killedComponent = new KilledComponent();
    /// <summary>
    /// isMonster (66) is a marker only. The MonsterType value at slot 67 is a separate component,
    /// so an entity can be flagged as a monster with no type attached.
    /// </summary>
    public bool isMonster { get { return HasComponent(66); } set { if (value != isMonster) { var index = 66; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : monsterComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly MonsterComponent monsterComponent = new MonsterComponent();
    /// <summary>
    /// isMovable (68) and isMoving (73) are independent markers. The movement values they might
    /// relate to (acceleration 69, direction 70, speed 71, multiplier 72) occupy their own slots
    /// and are not created by these setters.
    /// </summary>
    public bool isMovable { get { return HasComponent(68); } set { if (value != isMovable) { var index = 68; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : movableComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly MovableComponent movableComponent = new MovableComponent();
    public bool isMoving { get { return HasComponent(73); } set { if (value != isMoving) { var index = 73; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : movingComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly MovingComponent movingComponent = new MovingComponent();
    public bool isMovingGridElement { get { return HasComponent(74); } set { if (value != isMovingGridElement) { var index = 74; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : movingGridElementComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly MovingGridElementComponent movingGridElementComponent = new MovingGridElementComponent();
    /// <summary>
    /// isNPC (76), isMonster (66) and isPlayerControlled (81) are not kept mutually exclusive. Each
    /// setter reads and writes only its own slot.
    /// </summary>
    public bool isNPC { get { return HasComponent(76); } set { if (value != isNPC) { var index = 76; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : nPCComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly NPCComponent nPCComponent = new NPCComponent();
    public bool isOptional { get { return HasComponent(77); } set { if (value != isOptional) { var index = 77; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : optionalComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly OptionalComponent optionalComponent = new OptionalComponent();
    /// <summary>
    /// As far as this class is concerned, isPlayerControlled (81) and isAIPlayer (3) can both be
    /// true at once. The numeric PlayerId at slot 82 is another separate component.
    /// </summary>
    public bool isPlayerControlled { get { return HasComponent(81); } set { if (value != isPlayerControlled) { var index = 81; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : playerControlledComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly PlayerControlledComponent playerControlledComponent = new PlayerControlledComponent();
    /// <summary>
    /// The marker type here is Projectile rather than a name ending in Component, but the pattern
    /// is the same. The static projectileComponent is used only when slot 86's pool is empty.
    /// </summary>
    public bool isProjectile { get { return HasComponent(86); } set { if (value != isProjectile) { var index = 86; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : projectileComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly Projectile projectileComponent = new Projectile();
    /// <summary>
    /// Slot 99. Spawner data lives at slot 116, so marking an entity as a quest spawner does not
    /// give it spawner counters. hasSpawner must still be checked before spawner is read.
    /// </summary>
    public bool isQuestSpawner { get { return HasComponent(99); } set { if (value != isQuestSpawner) { var index = 99; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : questSpawnerComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly QuestSpawnerComponent questSpawnerComponent = new QuestSpawnerComponent();
    /// <summary>
    /// isRevived (106) is independent of ReviveCount (103). Changing the count through
    /// ReplaceReviveCount does not set this marker, and setting the marker does not change the
    /// count.
    /// </summary>
    public bool isRevived { get { return HasComponent(106); } set { if (value != isRevived) { var index = 106; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : revivedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly RevivedComponent revivedComponent = new RevivedComponent();
    /// <summary>
    /// isRolling (110) is separate from RollCommand (109). Removing the command leaves isRolling
    /// unchanged, so clearing both takes two calls.
    /// </summary>
    public bool isRolling { get { return HasComponent(110); } set { if (value != isRolling) { var index = 110; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : rollingComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly RollingComponent rollingComponent = new RollingComponent();
    /// <summary>
    /// isSpawned (114) and isDespawned (35) are not kept exclusive. Each setter changes only its
    /// own slot, so an entity can briefly hold both markers.
    /// </summary>
    public bool isSpawned { get { return HasComponent(114); } set { if (value != isSpawned) { var index = 114; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : spawnedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly SpawnedComponent spawnedComponent = new SpawnedComponent();
    /// <summary>
    /// Setting isSprinting (124) changes no speed value. MoveSpeed (71) and MoveSpeedMultiplier
    /// (72) keep whatever was stored in them.
    /// </summary>
    public bool isSprinting { get { return HasComponent(124); } set { if (value != isSprinting) { var index = 124; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : sprintingComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly SprintingComponent sprintingComponent = new SprintingComponent();
    /// <summary>
    /// markedForCleanup uses slot 18, which lies between ChargeRange (17) and CollectibleAmount
    /// (19), even though it is declared among the later markers. Only the literal index links the
    /// property to CleanupComponent. Like the other markers, it neither destroys the entity nor
    /// removes its other components.
    /// </summary>
    public bool markedForCleanup { get { return HasComponent(18); } set { if (value != markedForCleanup) { var index = 18; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : cleanupComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly CleanupComponent cleanupComponent = new CleanupComponent();
    /// <summary>
    /// isTimerComplete (129) is separate from the Timer data (130). RemoveTimer leaves this marker
    /// set, and setting the marker leaves the timer's remainingTime untouched. Restarting a timer
    /// from a clean state therefore means handling both slots.
    /// </summary>
    public bool isTimerComplete { get { return HasComponent(129); } set { if (value != isTimerComplete) { var index = 129; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : timerCompleteComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly TimerCompleteComponent timerCompleteComponent = new TimerCompleteComponent();
    /// <summary>
    /// isToBeActivated (131) and isToBeDeactivated (132) can both be set at once. Neither setter
    /// clears the other, and neither changes isActive at slot 0.
    /// </summary>
    public bool isToBeActivated { get { return HasComponent(131); } set { if (value != isToBeActivated) { var index = 131; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : toBeActivatedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly ToBeActivatedComponent toBeActivatedComponent = new ToBeActivatedComponent();
    public bool isToBeDeactivated { get { return HasComponent(132); } set { if (value != isToBeDeactivated) { var index = 132; if (value) { var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : toBeDeactivatedComponent; AddComponent(index, component); } else { RemoveComponent(index); } } } }
    private static readonly ToBeDeactivatedComponent toBeDeactivatedComponent = new ToBeDeactivatedComponent();

    /// <summary>
    /// Accessor for slot 2. Entitas's GetComponent throws when the slot is empty, so check
    /// hasAIBehavior first. The cast is valid as long as slot 2 is written only through these
    /// members, all of which store AIBehaviorComponent.
    /// </summary>
    public AIBehaviorComponent aIBehavior { get { return (AIBehaviorComponent)GetComponent(2); } }
    public bool hasAIBehavior { get { return HasComponent(2); } }
    /// <summary>
    /// CreateComponent pops a pooled AIBehaviorComponent for slot 2 or constructs a new one.
    /// Overwriting its only field ensures no value from a previous owner survives. AddComponent
    /// then attaches it and throws if slot 2 is already filled. The ExternalBehavior is stored by
    /// reference, and null is accepted without a check.
    /// </summary>
    public void AddAIBehavior(BehaviorDesigner.Runtime.ExternalBehavior newExternalBehavior) {
        var componentIndex = 2;
        var component = (AIBehaviorComponent)CreateComponent(componentIndex, typeof(AIBehaviorComponent));
        component.externalBehavior = newExternalBehavior;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Replace works whether or not slot 2 is filled. On an empty slot Entitas adds the component.
    /// On a filled one it swaps in the new instance, returns the old one to the pool and raises the
    /// replace event. Use it instead of Add when the current state is unknown.
    /// </summary>
    public void ReplaceAIBehavior(BehaviorDesigner.Runtime.ExternalBehavior newExternalBehavior) {
        var componentIndex = 2;
        var component = (AIBehaviorComponent)CreateComponent(componentIndex, typeof(AIBehaviorComponent));
        component.externalBehavior = newExternalBehavior;
        ReplaceComponent(componentIndex, component);
    }
    /// <summary>
    /// Throws when slot 2 is empty, so guard with hasAIBehavior when unsure. The detached component
    /// returns to slot 2's pool for the next CreateComponent.
    /// </summary>
    public void RemoveAIBehavior() {
        RemoveComponent(2);
    }
    /// <summary>
    /// The object returned is the live component stored in slot 5. Writing its fields directly
    /// changes the state without raising the replace event; ReplaceAIState is the call that does
    /// raise it.
    /// </summary>
    public AIStateComponent aIState { get { return (AIStateComponent)GetComponent(5); } }
    public bool hasAIState { get { return HasComponent(5); } }
    /// <summary>
    /// All six fields are assigned on every call, which keeps a pooled instance from carrying a
    /// former owner's target or timers. The two float arrays are stored by reference, so caller and
    /// component share them. Editing castTimers after passing it in changes the stored timers too.
    /// </summary>
    public void AddAIState(GameEntity newTarget, float[] newCastTimers, float[] newProjectileTimers, float newRollTimer, int newP1threat, int newP2threat) {
        var componentIndex = 5;
        var component = (AIStateComponent)CreateComponent(componentIndex, typeof(AIStateComponent));
        component.target = newTarget;
        component.castTimers = newCastTimers;
        component.projectileTimers = newProjectileTimers;
        component.rollTimer = newRollTimer;
        component.p1threat = newP1threat;
        component.p2threat = newP2threat;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Passing back the arrays already held by aIState keeps the same array objects and only raises
    /// the replace event. Resetting timers needs new arrays or changed contents. The target entity
    /// and both threat ints are overwritten with the values given.
    /// </summary>
    public void ReplaceAIState(GameEntity newTarget, float[] newCastTimers, float[] newProjectileTimers, float newRollTimer, int newP1threat, int newP2threat) {
        var componentIndex = 5;
        var component = (AIStateComponent)CreateComponent(componentIndex, typeof(AIStateComponent));
        component.target = newTarget;
        component.castTimers = newCastTimers;
        component.projectileTimers = newProjectileTimers;
        component.rollTimer = newRollTimer;
        component.p1threat = newP1threat;
        component.p2threat = newP2threat;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAIState() {
        RemoveComponent(5);
    }
    /// <summary>
    /// Slot 4 holds one AirshipCommand in its value field. Because AddAirshipCommand throws when a
    /// command is already attached, code that may issue commands back to back should use
    /// ReplaceAirshipCommand.
    /// </summary>
    public AirshipCommandComponent airshipCommand { get { return (AirshipCommandComponent)GetComponent(4); } }
    public bool hasAirshipCommand { get { return HasComponent(4); } }
    public void AddAirshipCommand(AirshipCommand newValue) {
        var componentIndex = 4;
        var component = (AirshipCommandComponent)CreateComponent(componentIndex, typeof(AirshipCommandComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceAirshipCommand(AirshipCommand newValue) {
        var componentIndex = 4;
        var component = (AirshipCommandComponent)CreateComponent(componentIndex, typeof(AirshipCommandComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAirshipCommand() {
        RemoveComponent(4);
    }
    public AttackAnimationTimeComponent attackAnimationTime { get { return (AttackAnimationTimeComponent)GetComponent(6); } }
    public bool hasAttackAnimationTime { get { return HasComponent(6); } }
    /// <summary>
    /// The float is copied into the component. Later changes to the caller's variable do not reach
    /// slot 6, so each update needs ReplaceAttackAnimationTime or a direct write to the live
    /// component.
    /// </summary>
    public void AddAttackAnimationTime(float newValue) {
        var componentIndex = 6;
        var component = (AttackAnimationTimeComponent)CreateComponent(componentIndex, typeof(AttackAnimationTimeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceAttackAnimationTime(float newValue) {
        var componentIndex = 6;
        var component = (AttackAnimationTimeComponent)CreateComponent(componentIndex, typeof(AttackAnimationTimeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAttackAnimationTime() {
        RemoveComponent(6);
    }
    /// <summary>
    /// Slot 7 holds a List of IAttackAnimationTimeListener. The list is stored by reference, so the
    /// list passed to Add or Replace is the same object later returned by
    /// attackAnimationTimeListener.value.
    /// </summary>
    public AttackAnimationTimeListenerComponent attackAnimationTimeListener { get { return (AttackAnimationTimeListenerComponent)GetComponent(7); } }
    public bool hasAttackAnimationTimeListener { get { return HasComponent(7); } }
    public void AddAttackAnimationTimeListener(System.Collections.Generic.List<IAttackAnimationTimeListener> newValue) {
        var componentIndex = 7;
        var component = (AttackAnimationTimeListenerComponent)CreateComponent(componentIndex, typeof(AttackAnimationTimeListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceAttackAnimationTimeListener(System.Collections.Generic.List<IAttackAnimationTimeListener> newValue) {
        var componentIndex = 7;
        var component = (AttackAnimationTimeListenerComponent)CreateComponent(componentIndex, typeof(AttackAnimationTimeListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAttackAnimationTimeListener() {
        RemoveComponent(7);
    }

    /// <summary>
    /// Reuses the stored list when slot 7 is filled, or starts a new one, then appends the listener
    /// and re-attaches the list through Replace, which covers both first use and update. Duplicates
    /// are not filtered. Example: on an empty entity, one call gives a list of 1 and fills slot 7.
    /// A second call with the same listener gives 2 entries and raises the replace event. A null
    /// list stored through the list overload makes list.Add throw.
    /// </summary>
    public void AddAttackAnimationTimeListener(IAttackAnimationTimeListener value) {
        var list = hasAttackAnimationTimeListener ? attackAnimationTimeListener.value : new List<IAttackAnimationTimeListener>();
        list.Add(value);
        ReplaceAttackAnimationTimeListener(list);
    }

    /// <summary>
    /// Requires slot 7 to be filled, because reading attackAnimationTimeListener throws otherwise.
    /// List.Remove drops only the first matching entry and ignores a listener that is absent.
    /// Example: with [a, a], removing a leaves [a] and calls Replace. Removing a again leaves []
    /// and, with the default flag, clears slot 7.
    /// </summary>
    public void RemoveAttackAnimationTimeListener(IAttackAnimationTimeListener value, bool removeComponentWhenEmpty = true) {
        var list = attackAnimationTimeListener.value;
        list.Remove(value);
        // Passing false keeps an empty list attached. hasAttackAnimationTimeListener then stays
        // true, and a later single-listener Add reuses that same list.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveAttackAnimationTimeListener();
        } else {
            ReplaceAttackAnimationTimeListener(list);
        }
    }
    /// <summary>
    /// Slot 8 holds a direction and a lifetime. Vector2 is a struct, so the direction is copied in,
    /// and both fields are overwritten on every Add or Replace so no stale pooled value remains.
    /// </summary>
    public AttackCommandComponent attackCommand { get { return (AttackCommandComponent)GetComponent(8); } }
    public bool hasAttackCommand { get { return HasComponent(8); } }
    /// <summary>
    /// No normalisation or validation is done. A direction of (3, 4) is stored as (3, 4), not (0.6,
    /// 0.8), and a negative lifetime is stored unchanged. The call throws if slot 8 already holds a
    /// command.
    /// </summary>
    public void AddAttackCommand(UnityEngine.Vector2 newDirection, float newLifetime) {
        var componentIndex = 8;
        var component = (AttackCommandComponent)CreateComponent(componentIndex, typeof(AttackCommandComponent));
        component.direction = newDirection;
        component.lifetime = newLifetime;
        AddComponent(componentIndex, component);
    }
    public void ReplaceAttackCommand(UnityEngine.Vector2 newDirection, float newLifetime) {
        var componentIndex = 8;
        var component = (AttackCommandComponent)CreateComponent(componentIndex, typeof(AttackCommandComponent));
        component.direction = newDirection;
        component.lifetime = newLifetime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAttackCommand() {
        RemoveComponent(8);
    }
    /// <summary>
    /// The range float in slot 10 is stored without clamping, so zero or negative ranges are kept
    /// exactly as given.
    /// </summary>
    public AttackRangeComponent attackRange { get { return (AttackRangeComponent)GetComponent(10); } }
    public bool hasAttackRange { get { return HasComponent(10); } }
    public void AddAttackRange(float newValue) {
        var componentIndex = 10;
        var component = (AttackRangeComponent)CreateComponent(componentIndex, typeof(AttackRangeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceAttackRange(float newValue) {
        var componentIndex = 10;
        var component = (AttackRangeComponent)CreateComponent(componentIndex, typeof(AttackRangeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAttackRange() {
        RemoveComponent(10);
    }
    /// <summary>
    /// Slot 11 stores one AttackTell in value. Adding a second tell throws while one is attached,
    /// so swapping a pending tell needs ReplaceAttackTell.
    /// </summary>
    public AttackTellComponent attackTell { get { return (AttackTellComponent)GetComponent(11); } }
    public bool hasAttackTell { get { return HasComponent(11); } }
    public void AddAttackTell(AttackTell newValue) {
        var componentIndex = 11;
        var component = (AttackTellComponent)CreateComponent(componentIndex, typeof(AttackTellComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceAttackTell(AttackTell newValue) {
        var componentIndex = 11;
        var component = (AttackTellComponent)CreateComponent(componentIndex, typeof(AttackTellComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveAttackTell() {
        RemoveComponent(11);
    }
    /// <summary>
    /// Slot 12 holds the BehaviorTreeController reference. Its listener list is a separate
    /// component at slot 13, so replacing the controller leaves registered listeners in place.
    /// </summary>
    public BehaviorTreeControllerComponent behaviorTreeController { get { return (BehaviorTreeControllerComponent)GetComponent(12); } }
    public bool hasBehaviorTreeController { get { return HasComponent(12); } }
    public void AddBehaviorTreeController(BehaviorTreeController newValue) {
        var componentIndex = 12;
        var component = (BehaviorTreeControllerComponent)CreateComponent(componentIndex, typeof(BehaviorTreeControllerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceBehaviorTreeController(BehaviorTreeController newValue) {
        var componentIndex = 12;
        var component = (BehaviorTreeControllerComponent)CreateComponent(componentIndex, typeof(BehaviorTreeControllerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveBehaviorTreeController() {
        RemoveComponent(12);
    }
    public BehaviorTreeControllerListenerComponent behaviorTreeControllerListener { get { return (BehaviorTreeControllerListenerComponent)GetComponent(13); } }
    public bool hasBehaviorTreeControllerListener { get { return HasComponent(13); } }
    public void AddBehaviorTreeControllerListener(System.Collections.Generic.List<IBehaviorTreeControllerListener> newValue) {
        var componentIndex = 13;
        var component = (BehaviorTreeControllerListenerComponent)CreateComponent(componentIndex, typeof(BehaviorTreeControllerListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceBehaviorTreeControllerListener(System.Collections.Generic.List<IBehaviorTreeControllerListener> newValue) {
        var componentIndex = 13;
        var component = (BehaviorTreeControllerListenerComponent)CreateComponent(componentIndex, typeof(BehaviorTreeControllerListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveBehaviorTreeControllerListener() {
        RemoveComponent(13);
    }

    /// <summary>
    /// Applies the list helper flow to slot 13. The first call creates the list and fills the slot,
    /// and later calls append to that same list and raise the replace event.
    /// </summary>
    public void AddBehaviorTreeControllerListener(IBehaviorTreeControllerListener value) {
        var list = hasBehaviorTreeControllerListener ? behaviorTreeControllerListener.value : new List<IBehaviorTreeControllerListener>();
        list.Add(value);
        ReplaceBehaviorTreeControllerListener(list);
    }

    /// <summary>
    /// Reading behaviorTreeControllerListener throws on an empty slot 13. Removing from an entity
    /// that never registered a listener therefore fails before List.Remove runs.
    /// </summary>
    public void RemoveBehaviorTreeControllerListener(IBehaviorTreeControllerListener value, bool removeComponentWhenEmpty = true) {
        var list = behaviorTreeControllerListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveBehaviorTreeControllerListener();
        } else {
            ReplaceBehaviorTreeControllerListener(list);
        }
    }
    /// <summary>
    /// Slot 14 keeps a Unity Transform reference, not a copied position. Reading transform.position
    /// through this component gives wherever that Transform is at the time of the read.
    /// </summary>
    public CameraFollowTargetComponent cameraFollowTarget { get { return (CameraFollowTargetComponent)GetComponent(14); } }
    public bool hasCameraFollowTarget { get { return HasComponent(14); } }
    public void AddCameraFollowTarget(UnityEngine.Transform newTransform) {
        var componentIndex = 14;
        var component = (CameraFollowTargetComponent)CreateComponent(componentIndex, typeof(CameraFollowTargetComponent));
        component.transform = newTransform;
        AddComponent(componentIndex, component);
    }
    public void ReplaceCameraFollowTarget(UnityEngine.Transform newTransform) {
        var componentIndex = 14;
        var component = (CameraFollowTargetComponent)CreateComponent(componentIndex, typeof(CameraFollowTargetComponent));
        component.transform = newTransform;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveCameraFollowTarget() {
        RemoveComponent(14);
    }
    public CatnapCommandComponent catnapCommand { get { return (CatnapCommandComponent)GetComponent(15); } }
    public bool hasCatnapCommand { get { return HasComponent(15); } }
    /// <summary>
    /// Slot 15 holds remainingTime as a float. Nothing in this class counts it down, so it changes
    /// only through ReplaceCatnapCommand or direct writes to the live component.
    /// </summary>
    public void AddCatnapCommand(float newRemainingTime) {
        var componentIndex = 15;
        var component = (CatnapCommandComponent)CreateComponent(componentIndex, typeof(CatnapCommandComponent));
        component.remainingTime = newRemainingTime;
        AddComponent(componentIndex, component);
    }
    public void ReplaceCatnapCommand(float newRemainingTime) {
        var componentIndex = 15;
        var component = (CatnapCommandComponent)CreateComponent(componentIndex, typeof(CatnapCommandComponent));
        component.remainingTime = newRemainingTime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveCatnapCommand() {
        RemoveComponent(15);
    }
    public ChargeComponent charge { get { return (ChargeComponent)GetComponent(16); } }
    public bool hasCharge { get { return HasComponent(16); } }
    /// <summary>
    /// Slot 16 holds direction, distance and duration, all overwritten on each call. Example:
    /// AddCharge((1, 0), 4, 0.5f) stores exactly those numbers, and no speed such as 4 / 0.5 = 8 is
    /// derived here.
    /// </summary>
    public void AddCharge(UnityEngine.Vector2 newDirection, float newDistance, float newDuration) {
        var componentIndex = 16;
        var component = (ChargeComponent)CreateComponent(componentIndex, typeof(ChargeComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        AddComponent(componentIndex, component);
    }
    public void ReplaceCharge(UnityEngine.Vector2 newDirection, float newDistance, float newDuration) {
        var componentIndex = 16;
        var component = (ChargeComponent)CreateComponent(componentIndex, typeof(ChargeComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveCharge() {
        RemoveComponent(16);
    }
    /// <summary>
    /// ChargeRange (17) is a different slot from Charge (16). Having a range does not imply a
    /// charge is in progress, so hasCharge must be checked separately.
    /// </summary>
    public ChargeRangeComponent chargeRange { get { return (ChargeRangeComponent)GetComponent(17); } }
    public bool hasChargeRange { get { return HasComponent(17); } }
    public void AddChargeRange(float newValue) {
        var componentIndex = 17;
        var component = (ChargeRangeComponent)CreateComponent(componentIndex, typeof(ChargeRangeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceChargeRange(float newValue) {
        var componentIndex = 17;
        var component = (ChargeRangeComponent)CreateComponent(componentIndex, typeof(ChargeRangeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveChargeRange() {
        RemoveComponent(17);
    }
    public CollectibleAmountComponent collectibleAmount { get { return (CollectibleAmountComponent)GetComponent(19); } }
    public bool hasCollectibleAmount { get { return HasComponent(19); } }
    /// <summary>
    /// The int in slot 19 has no bounds check, so amounts of 0 or below are stored as given.
    /// </summary>
    public void AddCollectibleAmount(int newValue) {
        var componentIndex = 19;
        var component = (CollectibleAmountComponent)CreateComponent(componentIndex, typeof(CollectibleAmountComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceCollectibleAmount(int newValue) {
        var componentIndex = 19;
        var component = (CollectibleAmountComponent)CreateComponent(componentIndex, typeof(CollectibleAmountComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveCollectibleAmount() {
        RemoveComponent(19);
    }
    public CollectibleObjectComponent collectibleObject { get { return (CollectibleObjectComponent)GetComponent(22); } }
    public bool hasCollectibleObject { get { return HasComponent(22); } }
    /// <summary>
    /// Slot 22 references a Collectible object. Removing the component only detaches that reference
    /// and does not destroy the object.
    /// </summary>
    public void AddCollectibleObject(Collectible newValue) {
        var componentIndex = 22;
        var component = (CollectibleObjectComponent)CreateComponent(componentIndex, typeof(CollectibleObjectComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceCollectibleObject(Collectible newValue) {
        var componentIndex = 22;
        var component = (CollectibleObjectComponent)CreateComponent(componentIndex, typeof(CollectibleObjectComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveCollectibleObject() {
        RemoveComponent(22);
    }
    /// <summary>
    /// Slot 25 holds a target entity, an int counter and two float timers. The target is a plain
    /// GameEntity reference and may be null, since nothing here checks it.
    /// </summary>
    public CompanionAIStateComponent companionAIState { get { return (CompanionAIStateComponent)GetComponent(25); } }
    public bool hasCompanionAIState { get { return HasComponent(25); } }
    /// <summary>
    /// All four fields are assigned, so a pooled instance cannot leak a previous companion's target
    /// or counters. Example: AddCompanionAIState(null, 3, 0.2f, 5f) stores exactly null, 3, 0.2 and
    /// 5.
    /// </summary>
    public void AddCompanionAIState(GameEntity newTarget, int newAttacksLeft, float newAttackDelayTimeRemaining, float newSpellCastPeriodCountdown) {
        var componentIndex = 25;
        var component = (CompanionAIStateComponent)CreateComponent(componentIndex, typeof(CompanionAIStateComponent));
        component.target = newTarget;
        component.attacksLeft = newAttacksLeft;
        component.attackDelayTimeRemaining = newAttackDelayTimeRemaining;
        component.spellCastPeriodCountdown = newSpellCastPeriodCountdown;
        AddComponent(componentIndex, component);
    }
    public void ReplaceCompanionAIState(GameEntity newTarget, int newAttacksLeft, float newAttackDelayTimeRemaining, float newSpellCastPeriodCountdown) {
        var componentIndex = 25;
        var component = (CompanionAIStateComponent)CreateComponent(componentIndex, typeof(CompanionAIStateComponent));
        component.target = newTarget;
        component.attacksLeft = newAttacksLeft;
        component.attackDelayTimeRemaining = newAttackDelayTimeRemaining;
        component.spellCastPeriodCountdown = newSpellCastPeriodCountdown;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveCompanionAIState() {
        RemoveComponent(25);
    }
    /// <summary>
    /// Slot 27 keeps defenceHit and healthHit as two separate ints. Nothing here sums them or
    /// applies them to Defence (31) or Health (49).
    /// </summary>
    public DamageTakenComponent damageTaken { get { return (DamageTakenComponent)GetComponent(27); } }
    public bool hasDamageTaken { get { return HasComponent(27); } }
    public void AddDamageTaken(int newDefenceHit, int newHealthHit) {
        var componentIndex = 27;
        var component = (DamageTakenComponent)CreateComponent(componentIndex, typeof(DamageTakenComponent));
        component.defenceHit = newDefenceHit;
        component.healthHit = newHealthHit;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Replacing overwrites both numbers rather than adding to them. After ReplaceDamageTaken(2, 5)
    /// followed by ReplaceDamageTaken(1, 0), the component holds 1 and 0, so accumulating hits is
    /// left to the caller.
    /// </summary>
    public void ReplaceDamageTaken(int newDefenceHit, int newHealthHit) {
        var componentIndex = 27;
        var component = (DamageTakenComponent)CreateComponent(componentIndex, typeof(DamageTakenComponent));
        component.defenceHit = newDefenceHit;
        component.healthHit = newHealthHit;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDamageTaken() {
        RemoveComponent(27);
    }
    /// <summary>
    /// The list in slot 28 is the same instance the single-listener helpers modify. Code holding
    /// damageTakenListener.value therefore sees entries added later through AddDamageTakenListener.
    /// </summary>
    public DamageTakenListenerComponent damageTakenListener { get { return (DamageTakenListenerComponent)GetComponent(28); } }
    public bool hasDamageTakenListener { get { return HasComponent(28); } }
    public void AddDamageTakenListener(System.Collections.Generic.List<IDamageTakenListener> newValue) {
        var componentIndex = 28;
        var component = (DamageTakenListenerComponent)CreateComponent(componentIndex, typeof(DamageTakenListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDamageTakenListener(System.Collections.Generic.List<IDamageTakenListener> newValue) {
        var componentIndex = 28;
        var component = (DamageTakenListenerComponent)CreateComponent(componentIndex, typeof(DamageTakenListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDamageTakenListener() {
        RemoveComponent(28);
    }

    public void AddDamageTakenListener(IDamageTakenListener value) {
        var list = hasDamageTakenListener ? damageTakenListener.value : new List<IDamageTakenListener>();
        list.Add(value);
        ReplaceDamageTakenListener(list);
    }

    /// <summary>
    /// With removeComponentWhenEmpty at its default, removing the last damage listener clears slot
    /// 28. A later AddDamageTakenListener then starts a fresh list instead of reusing the old one.
    /// </summary>
    public void RemoveDamageTakenListener(IDamageTakenListener value, bool removeComponentWhenEmpty = true) {
        var list = damageTakenListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveDamageTakenListener();
        } else {
            ReplaceDamageTakenListener(list);
        }
    }
    public DamageTriggerComponent damageTrigger { get { return (DamageTriggerComponent)GetComponent(29); } }
    public bool hasDamageTrigger { get { return HasComponent(29); } }
    /// <summary>
    /// Slot 29 links a DamageTrigger. Replacing it swaps only the reference held by the component,
    /// and the previous DamageTrigger object is left untouched.
    /// </summary>
    public void AddDamageTrigger(DamageTrigger newValue) {
        var componentIndex = 29;
        var component = (DamageTriggerComponent)CreateComponent(componentIndex, typeof(DamageTriggerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDamageTrigger(DamageTrigger newValue) {
        var componentIndex = 29;
        var component = (DamageTriggerComponent)CreateComponent(componentIndex, typeof(DamageTriggerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDamageTrigger() {
        RemoveComponent(29);
    }
    /// <summary>
    /// Defence is an int in slot 31, separate from the defence IntStat inside Stats (125). Updating
    /// one does not change the other.
    /// </summary>
    public DefenceComponent defence { get { return (DefenceComponent)GetComponent(31); } }
    public bool hasDefence { get { return HasComponent(31); } }
    public void AddDefence(int newValue) {
        var componentIndex = 31;
        var component = (DefenceComponent)CreateComponent(componentIndex, typeof(DefenceComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDefence(int newValue) {
        var componentIndex = 31;
        var component = (DefenceComponent)CreateComponent(componentIndex, typeof(DefenceComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDefence() {
        RemoveComponent(31);
    }
    public DefenceListenerComponent defenceListener { get { return (DefenceListenerComponent)GetComponent(32); } }
    public bool hasDefenceListener { get { return HasComponent(32); } }
    public void AddDefenceListener(System.Collections.Generic.List<IDefenceListener> newValue) {
        var componentIndex = 32;
        var component = (DefenceListenerComponent)CreateComponent(componentIndex, typeof(DefenceListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDefenceListener(System.Collections.Generic.List<IDefenceListener> newValue) {
        var componentIndex = 32;
        var component = (DefenceListenerComponent)CreateComponent(componentIndex, typeof(DefenceListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDefenceListener() {
        RemoveComponent(32);
    }

    /// <summary>
    /// Appends an IDefenceListener to slot 32's list, creating the list on first use. The closing
    /// Replace raises the replace event even when the list already existed.
    /// </summary>
    public void AddDefenceListener(IDefenceListener value) {
        var list = hasDefenceListener ? defenceListener.value : new List<IDefenceListener>();
        list.Add(value);
        ReplaceDefenceListener(list);
    }

    /// <summary>
    /// When listeners remain, or when the flag is false, the list is kept and re-attached so the
    /// change is still announced. The slot is cleared only when both conditions for emptiness hold.
    /// </summary>
    public void RemoveDefenceListener(IDefenceListener value, bool removeComponentWhenEmpty = true) {
        var list = defenceListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveDefenceListener();
        } else {
            ReplaceDefenceListener(list);
        }
    }
    public DefenceRegenComponent defenceRegen { get { return (DefenceRegenComponent)GetComponent(33); } }
    public bool hasDefenceRegen { get { return HasComponent(33); } }
    /// <summary>
    /// Slot 33 stores only the time left until the next regen tick. The amount restored per tick is
    /// not part of this component.
    /// </summary>
    public void AddDefenceRegen(float newTimeRemainingToNextTick) {
        var componentIndex = 33;
        var component = (DefenceRegenComponent)CreateComponent(componentIndex, typeof(DefenceRegenComponent));
        component.timeRemainingToNextTick = newTimeRemainingToNextTick;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDefenceRegen(float newTimeRemainingToNextTick) {
        var componentIndex = 33;
        var component = (DefenceRegenComponent)CreateComponent(componentIndex, typeof(DefenceRegenComponent));
        component.timeRemainingToNextTick = newTimeRemainingToNextTick;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDefenceRegen() {
        RemoveComponent(33);
    }
    public DespawnCommandComponent despawnCommand { get { return (DespawnCommandComponent)GetComponent(34); } }
    public bool hasDespawnCommand { get { return HasComponent(34); } }
    /// <summary>
    /// Slot 34 holds a single duration. Because Add throws while a despawn command is pending,
    /// re-issuing it with a new duration needs ReplaceDespawnCommand.
    /// </summary>
    public void AddDespawnCommand(float newDuration) {
        var componentIndex = 34;
        var component = (DespawnCommandComponent)CreateComponent(componentIndex, typeof(DespawnCommandComponent));
        component.duration = newDuration;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDespawnCommand(float newDuration) {
        var componentIndex = 34;
        var component = (DespawnCommandComponent)CreateComponent(componentIndex, typeof(DespawnCommandComponent));
        component.duration = newDuration;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDespawnCommand() {
        RemoveComponent(34);
    }
    public DespawnedListenerComponent despawnedListener { get { return (DespawnedListenerComponent)GetComponent(36); } }
    public bool hasDespawnedListener { get { return HasComponent(36); } }
    public void AddDespawnedListener(System.Collections.Generic.List<IDespawnedListener> newValue) {
        var componentIndex = 36;
        var component = (DespawnedListenerComponent)CreateComponent(componentIndex, typeof(DespawnedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceDespawnedListener(System.Collections.Generic.List<IDespawnedListener> newValue) {
        var componentIndex = 36;
        var component = (DespawnedListenerComponent)CreateComponent(componentIndex, typeof(DespawnedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveDespawnedListener() {
        RemoveComponent(36);
    }

    /// <summary>
    /// Registers an IDespawnedListener in slot 36's list. Nothing here checks whether the entity is
    /// already despawned, so a listener added afterwards is simply stored.
    /// </summary>
    public void AddDespawnedListener(IDespawnedListener value) {
        var list = hasDespawnedListener ? despawnedListener.value : new List<IDespawnedListener>();
        list.Add(value);
        ReplaceDespawnedListener(list);
    }

    /// <summary>
    /// Throws if slot 36 is empty. Removing a listener that was never registered leaves the list
    /// unchanged but still re-attaches it through Replace, which raises the replace event.
    /// </summary>
    public void RemoveDespawnedListener(IDespawnedListener value, bool removeComponentWhenEmpty = true) {
        var list = despawnedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveDespawnedListener();
        } else {
            ReplaceDespawnedListener(list);
        }
    }
    public ElementalHitComponent elementalHit { get { return (ElementalHitComponent)GetComponent(38); } }
    public bool hasElementalHit { get { return HasComponent(38); } }
    /// <summary>
    /// Slot 38 stores one ElementalType. Two hits in the same step need Replace for the second, and
    /// only the later type is kept.
    /// </summary>
    public void AddElementalHit(ElementalType newValue) {
        var componentIndex = 38;
        var component = (ElementalHitComponent)CreateComponent(componentIndex, typeof(ElementalHitComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceElementalHit(ElementalType newValue) {
        var componentIndex = 38;
        var component = (ElementalHitComponent)CreateComponent(componentIndex, typeof(ElementalHitComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveElementalHit() {
        RemoveComponent(38);
    }
    public EnemyHPBarComponent enemyHPBar { get { return (EnemyHPBarComponent)GetComponent(39); } }
    public bool hasEnemyHPBar { get { return HasComponent(39); } }
    /// <summary>
    /// Slot 39 references an EnemyHpBar. Removing the component detaches it without destroying the
    /// bar object.
    /// </summary>
    public void AddEnemyHPBar(EnemyHpBar newValue) {
        var componentIndex = 39;
        var component = (EnemyHPBarComponent)CreateComponent(componentIndex, typeof(EnemyHPBarComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceEnemyHPBar(EnemyHpBar newValue) {
        var componentIndex = 39;
        var component = (EnemyHPBarComponent)CreateComponent(componentIndex, typeof(EnemyHPBarComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveEnemyHPBar() {
        RemoveComponent(39);
    }
    public EquippedSpellComponent equippedSpell { get { return (EquippedSpellComponent)GetComponent(40); } }
    public bool hasEquippedSpell { get { return HasComponent(40); } }
    /// <summary>
    /// Slot 40 holds at most one SpellData at a time. ReplaceEquippedSpell swaps it in a single
    /// step without emptying the slot in between.
    /// </summary>
    public void AddEquippedSpell(CatQuest.Data.SpellData newValue) {
        var componentIndex = 40;
        var component = (EquippedSpellComponent)CreateComponent(componentIndex, typeof(EquippedSpellComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceEquippedSpell(CatQuest.Data.SpellData newValue) {
        var componentIndex = 40;
        var component = (EquippedSpellComponent)CreateComponent(componentIndex, typeof(EquippedSpellComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveEquippedSpell() {
        RemoveComponent(40);
    }
    public FacingComponent facing { get { return (FacingComponent)GetComponent(41); } }
    public bool hasFacing { get { return HasComponent(41); } }
    /// <summary>
    /// The Vector2 in slot 41 is copied in by value and not normalised, so (0, 0) is stored like
    /// any other facing.
    /// </summary>
    public void AddFacing(UnityEngine.Vector2 newValue) {
        var componentIndex = 41;
        var component = (FacingComponent)CreateComponent(componentIndex, typeof(FacingComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceFacing(UnityEngine.Vector2 newValue) {
        var componentIndex = 41;
        var component = (FacingComponent)CreateComponent(componentIndex, typeof(FacingComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveFacing() {
        RemoveComponent(41);
    }
    public FollowTargetComponent followTarget { get { return (FollowTargetComponent)GetComponent(43); } }
    public bool hasFollowTarget { get { return HasComponent(43); } }
    /// <summary>
    /// Slot 43 points at another GameEntity. The link is one-way: nothing here records the follower
    /// on the target entity.
    /// </summary>
    public void AddFollowTarget(GameEntity newValue) {
        var componentIndex = 43;
        var component = (FollowTargetComponent)CreateComponent(componentIndex, typeof(FollowTargetComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceFollowTarget(GameEntity newValue) {
        var componentIndex = 43;
        var component = (FollowTargetComponent)CreateComponent(componentIndex, typeof(FollowTargetComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveFollowTarget() {
        RemoveComponent(43);
    }
    public GameActiveListenerComponent gameActiveListener { get { return (GameActiveListenerComponent)GetComponent(44); } }
    public bool hasGameActiveListener { get { return HasComponent(44); } }
    public void AddGameActiveListener(System.Collections.Generic.List<IGameActiveListener> newValue) {
        var componentIndex = 44;
        var component = (GameActiveListenerComponent)CreateComponent(componentIndex, typeof(GameActiveListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceGameActiveListener(System.Collections.Generic.List<IGameActiveListener> newValue) {
        var componentIndex = 44;
        var component = (GameActiveListenerComponent)CreateComponent(componentIndex, typeof(GameActiveListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveGameActiveListener() {
        RemoveComponent(44);
    }

    /// <summary>
    /// Adds an IGameActiveListener to slot 44's list. The list is a different slot from the
    /// isActive marker at 0, so toggling isActive neither adds nor removes it.
    /// </summary>
    public void AddGameActiveListener(IGameActiveListener value) {
        var list = hasGameActiveListener ? gameActiveListener.value : new List<IGameActiveListener>();
        list.Add(value);
        ReplaceGameActiveListener(list);
    }

    /// <summary>
    /// Throws when slot 44 is empty. When the removed listener was the last one, the default flag
    /// clears the slot; otherwise the remaining list is re-attached.
    /// </summary>
    public void RemoveGameActiveListener(IGameActiveListener value, bool removeComponentWhenEmpty = true) {
        var list = gameActiveListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveGameActiveListener();
        } else {
            ReplaceGameActiveListener(list);
        }
    }
    public GameDestroyedListenerComponent gameDestroyedListener { get { return (GameDestroyedListenerComponent)GetComponent(45); } }
    public bool hasGameDestroyedListener { get { return HasComponent(45); } }
    public void AddGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var componentIndex = 45;
        var component = (GameDestroyedListenerComponent)CreateComponent(componentIndex, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var componentIndex = 45;
        var component = (GameDestroyedListenerComponent)CreateComponent(componentIndex, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveGameDestroyedListener() {
        RemoveComponent(45);
    }

    /// <summary>
    /// Registers an IGameDestroyedListener at slot 45. The list lives on this entity, so its
    /// listeners stay attached only while this component remains.
    /// </summary>
    public void AddGameDestroyedListener(IGameDestroyedListener value) {
        var list = hasGameDestroyedListener ? gameDestroyedListener.value : new List<IGameDestroyedListener>();
        list.Add(value);
        ReplaceGameDestroyedListener(list);
    }

    /// <summary>
    /// A false flag keeps an empty list in slot 45, so hasGameDestroyedListener still reads true
    /// after the last listener is gone.
    /// </summary>
    public void RemoveGameDestroyedListener(IGameDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var list = gameDestroyedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveGameDestroyedListener();
        } else {
            ReplaceGameDestroyedListener(list);
        }
    }
    public GridStateComponent gridState { get { return (GridStateComponent)GetComponent(47); } }
    public bool hasGridState { get { return HasComponent(47); } }
    /// <summary>
    /// The only field is layer. isGridElement (46) is not set by this call and must be set
    /// separately if callers also expect that marker.
    /// </summary>
    public void AddGridState(int newLayer) {
        var componentIndex = 47;
        var component = (GridStateComponent)CreateComponent(componentIndex, typeof(GridStateComponent));
        component.layer = newLayer;
        AddComponent(componentIndex, component);
    }
    public void ReplaceGridState(int newLayer) {
        var componentIndex = 47;
        var component = (GridStateComponent)CreateComponent(componentIndex, typeof(GridStateComponent));
        component.layer = newLayer;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveGridState() {
        RemoveComponent(47);
    }
    public HealAmountComponent healAmount { get { return (HealAmountComponent)GetComponent(48); } }
    public bool hasHealAmount { get { return HasComponent(48); } }
    /// <summary>
    /// The heal amount in slot 48 is stored as an int and is never added into Health (49) by this
    /// class.
    /// </summary>
    public void AddHealAmount(int newValue) {
        var componentIndex = 48;
        var component = (HealAmountComponent)CreateComponent(componentIndex, typeof(HealAmountComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceHealAmount(int newValue) {
        var componentIndex = 48;
        var component = (HealAmountComponent)CreateComponent(componentIndex, typeof(HealAmountComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveHealAmount() {
        RemoveComponent(48);
    }
    /// <summary>
    /// Health in slot 49 is an unclamped int. ReplaceHealth(-3) stores -3, and any upper limit
    /// against the Stats health value has to be applied by the caller.
    /// </summary>
    public HealthComponent health { get { return (HealthComponent)GetComponent(49); } }
    public bool hasHealth { get { return HasComponent(49); } }
    public void AddHealth(int newValue) {
        var componentIndex = 49;
        var component = (HealthComponent)CreateComponent(componentIndex, typeof(HealthComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// health returns the live HealthComponent, so writing health.value directly skips the replace
    /// event. ReplaceHealth takes a fresh or pooled component, returns the old one to the pool and
    /// raises that event.
    /// </summary>
    public void ReplaceHealth(int newValue) {
        var componentIndex = 49;
        var component = (HealthComponent)CreateComponent(componentIndex, typeof(HealthComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveHealth() {
        RemoveComponent(49);
    }
    public HealthListenerComponent healthListener { get { return (HealthListenerComponent)GetComponent(50); } }
    public bool hasHealthListener { get { return HasComponent(50); } }
    public void AddHealthListener(System.Collections.Generic.List<IHealthListener> newValue) {
        var componentIndex = 50;
        var component = (HealthListenerComponent)CreateComponent(componentIndex, typeof(HealthListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceHealthListener(System.Collections.Generic.List<IHealthListener> newValue) {
        var componentIndex = 50;
        var component = (HealthListenerComponent)CreateComponent(componentIndex, typeof(HealthListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveHealthListener() {
        RemoveComponent(50);
    }

    /// <summary>
    /// Adds an IHealthListener at slot 50. Registering the same listener twice creates two entries,
    /// so every add should be paired with one remove.
    /// </summary>
    public void AddHealthListener(IHealthListener value) {
        var list = hasHealthListener ? healthListener.value : new List<IHealthListener>();
        list.Add(value);
        ReplaceHealthListener(list);
    }

    /// <summary>
    /// One call removes one entry. A listener added twice needs two removals before slot 50 can be
    /// cleared.
    /// </summary>
    public void RemoveHealthListener(IHealthListener value, bool removeComponentWhenEmpty = true) {
        var list = healthListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveHealthListener();
        } else {
            ReplaceHealthListener(list);
        }
    }
    public HitStopComponent hitStop { get { return (HitStopComponent)GetComponent(53); } }
    public bool hasHitStop { get { return HasComponent(53); } }
    /// <summary>
    /// Slot 53 stores the remaining frames as an int. The count is never decremented here, only
    /// replaced or removed.
    /// </summary>
    public void AddHitStop(int newRemainingFrames) {
        var componentIndex = 53;
        var component = (HitStopComponent)CreateComponent(componentIndex, typeof(HitStopComponent));
        component.remainingFrames = newRemainingFrames;
        AddComponent(componentIndex, component);
    }
    public void ReplaceHitStop(int newRemainingFrames) {
        var componentIndex = 53;
        var component = (HitStopComponent)CreateComponent(componentIndex, typeof(HitStopComponent));
        component.remainingFrames = newRemainingFrames;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveHitStop() {
        RemoveComponent(53);
    }
    public InCombatModeListenerComponent inCombatModeListener { get { return (InCombatModeListenerComponent)GetComponent(55); } }
    public bool hasInCombatModeListener { get { return HasComponent(55); } }
    public void AddInCombatModeListener(System.Collections.Generic.List<IInCombatModeListener> newValue) {
        var componentIndex = 55;
        var component = (InCombatModeListenerComponent)CreateComponent(componentIndex, typeof(InCombatModeListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceInCombatModeListener(System.Collections.Generic.List<IInCombatModeListener> newValue) {
        var componentIndex = 55;
        var component = (InCombatModeListenerComponent)CreateComponent(componentIndex, typeof(InCombatModeListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveInCombatModeListener() {
        RemoveComponent(55);
    }

    /// <summary>
    /// Appends to slot 55's list. The removed-listener list for the same marker sits in slot 56, so
    /// a listener registered in one is not in the other.
    /// </summary>
    public void AddInCombatModeListener(IInCombatModeListener value) {
        var list = hasInCombatModeListener ? inCombatModeListener.value : new List<IInCombatModeListener>();
        list.Add(value);
        ReplaceInCombatModeListener(list);
    }

    /// <summary>
    /// Removing an entry from slot 55 leaves slot 56 untouched. The default flag clears slot 55
    /// once its list is empty.
    /// </summary>
    public void RemoveInCombatModeListener(IInCombatModeListener value, bool removeComponentWhenEmpty = true) {
        var list = inCombatModeListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveInCombatModeListener();
        } else {
            ReplaceInCombatModeListener(list);
        }
    }
    public InCombatModeRemovedListenerComponent inCombatModeRemovedListener { get { return (InCombatModeRemovedListenerComponent)GetComponent(56); } }
    public bool hasInCombatModeRemovedListener { get { return HasComponent(56); } }
    public void AddInCombatModeRemovedListener(System.Collections.Generic.List<IInCombatModeRemovedListener> newValue) {
        var componentIndex = 56;
        var component = (InCombatModeRemovedListenerComponent)CreateComponent(componentIndex, typeof(InCombatModeRemovedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceInCombatModeRemovedListener(System.Collections.Generic.List<IInCombatModeRemovedListener> newValue) {
        var componentIndex = 56;
        var component = (InCombatModeRemovedListenerComponent)CreateComponent(componentIndex, typeof(InCombatModeRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveInCombatModeRemovedListener() {
        RemoveComponent(56);
    }

    /// <summary>
    /// Adds to slot 56's list, which is independent of slot 55. Registering here does not register
    /// in the other list.
    /// </summary>
    public void AddInCombatModeRemovedListener(IInCombatModeRemovedListener value) {
        var list = hasInCombatModeRemovedListener ? inCombatModeRemovedListener.value : new List<IInCombatModeRemovedListener>();
        list.Add(value);
        ReplaceInCombatModeRemovedListener(list);
    }

    /// <summary>
    /// Throws on an empty slot 56. Otherwise it removes at most one matching entry and then either
    /// clears or re-attaches the list.
    /// </summary>
    public void RemoveInCombatModeRemovedListener(IInCombatModeRemovedListener value, bool removeComponentWhenEmpty = true) {
        var list = inCombatModeRemovedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveInCombatModeRemovedListener();
        } else {
            ReplaceInCombatModeRemovedListener(list);
        }
    }
    public InteractCommandComponent interactCommand { get { return (InteractCommandComponent)GetComponent(57); } }
    public bool hasInteractCommand { get { return HasComponent(57); } }
    /// <summary>
    /// Slot 57 holds only a lifetime float. The command carries no target or direction.
    /// </summary>
    public void AddInteractCommand(float newLifetime) {
        var componentIndex = 57;
        var component = (InteractCommandComponent)CreateComponent(componentIndex, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        AddComponent(componentIndex, component);
    }
    public void ReplaceInteractCommand(float newLifetime) {
        var componentIndex = 57;
        var component = (InteractCommandComponent)CreateComponent(componentIndex, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveInteractCommand() {
        RemoveComponent(57);
    }
    public KilledListenerComponent killedListener { get { return (KilledListenerComponent)GetComponent(59); } }
    public bool hasKilledListener { get { return HasComponent(59); } }
    public void AddKilledListener(System.Collections.Generic.List<IKilledListener> newValue) {
        var componentIndex = 59;
        var component = (KilledListenerComponent)CreateComponent(componentIndex, typeof(KilledListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceKilledListener(System.Collections.Generic.List<IKilledListener> newValue) {
        var componentIndex = 59;
        var component = (KilledListenerComponent)CreateComponent(componentIndex, typeof(KilledListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveKilledListener() {
        RemoveComponent(59);
    }

    /// <summary>
    /// Appends to slot 59's list. The list and the isKilled marker occupy different slots, so
    /// setting the marker leaves the listeners registered.
    /// </summary>
    public void AddKilledListener(IKilledListener value) {
        var list = hasKilledListener ? killedListener.value : new List<IKilledListener>();
        list.Add(value);
        ReplaceKilledListener(list);
    }

    /// <summary>
    /// The same removal rules apply to slot 59. Passing false keeps the slot filled even when no
    /// killed-listeners remain.
    /// </summary>
    public void RemoveKilledListener(IKilledListener value, bool removeComponentWhenEmpty = true) {
        var list = killedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveKilledListener();
        } else {
            ReplaceKilledListener(list);
        }
    }
    public KnockbackComponent knockback { get { return (KnockbackComponent)GetComponent(60); } }
    public bool hasKnockback { get { return HasComponent(60); } }
    /// <summary>
    /// Slot 60 holds direction, distance, duration and lifetime, each set on every call. Example:
    /// AddKnockback((0, 1), 2, 0.25f, 0.5f) stores those numbers as given, and no speed such as 2 /
    /// 0.25 = 8 is computed here.
    /// </summary>
    public void AddKnockback(UnityEngine.Vector2 newDirection, float newDistance, float newDuration, float newLifetime) {
        var componentIndex = 60;
        var component = (KnockbackComponent)CreateComponent(componentIndex, typeof(KnockbackComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        component.lifetime = newLifetime;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Replace overwrites an in-progress knockback entirely. To change only the lifetime, read the
    /// other three values from knockback and pass them back in.
    /// </summary>
    public void ReplaceKnockback(UnityEngine.Vector2 newDirection, float newDistance, float newDuration, float newLifetime) {
        var componentIndex = 60;
        var component = (KnockbackComponent)CreateComponent(componentIndex, typeof(KnockbackComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        component.lifetime = newLifetime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveKnockback() {
        RemoveComponent(60);
    }
    public LastSpellUsedComponent lastSpellUsed { get { return (LastSpellUsedComponent)GetComponent(61); } }
    public bool hasLastSpellUsed { get { return HasComponent(61); } }
    /// <summary>
    /// Slot 61 holds a CombatEntity, not a GameEntity. The reference is stored as given, including
    /// null.
    /// </summary>
    public void AddLastSpellUsed(CombatEntity newSpellEntity) {
        var componentIndex = 61;
        var component = (LastSpellUsedComponent)CreateComponent(componentIndex, typeof(LastSpellUsedComponent));
        component.spellEntity = newSpellEntity;
        AddComponent(componentIndex, component);
    }
    public void ReplaceLastSpellUsed(CombatEntity newSpellEntity) {
        var componentIndex = 61;
        var component = (LastSpellUsedComponent)CreateComponent(componentIndex, typeof(LastSpellUsedComponent));
        component.spellEntity = newSpellEntity;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveLastSpellUsed() {
        RemoveComponent(61);
    }
    public LastSpellUsedListenerComponent lastSpellUsedListener { get { return (LastSpellUsedListenerComponent)GetComponent(62); } }
    public bool hasLastSpellUsedListener { get { return HasComponent(62); } }
    public void AddLastSpellUsedListener(System.Collections.Generic.List<ILastSpellUsedListener> newValue) {
        var componentIndex = 62;
        var component = (LastSpellUsedListenerComponent)CreateComponent(componentIndex, typeof(LastSpellUsedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceLastSpellUsedListener(System.Collections.Generic.List<ILastSpellUsedListener> newValue) {
        var componentIndex = 62;
        var component = (LastSpellUsedListenerComponent)CreateComponent(componentIndex, typeof(LastSpellUsedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveLastSpellUsedListener() {
        RemoveComponent(62);
    }

    /// <summary>
    /// Because the add always ends in Replace, even the first registration in slot 62 goes through
    /// ReplaceComponent, which Entitas turns into an add since the slot was empty.
    /// </summary>
    public void AddLastSpellUsedListener(ILastSpellUsedListener value) {
        var list = hasLastSpellUsedListener ? lastSpellUsedListener.value : new List<ILastSpellUsedListener>();
        list.Add(value);
        ReplaceLastSpellUsedListener(list);
    }

    /// <summary>
    /// Throws when slot 62 is empty. A removal that leaves other listeners keeps the list and
    /// re-attaches it.
    /// </summary>
    public void RemoveLastSpellUsedListener(ILastSpellUsedListener value, bool removeComponentWhenEmpty = true) {
        var list = lastSpellUsedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveLastSpellUsedListener();
        } else {
            ReplaceLastSpellUsedListener(list);
        }
    }
    public ManaAmountComponent manaAmount { get { return (ManaAmountComponent)GetComponent(63); } }
    public bool hasManaAmount { get { return HasComponent(63); } }
    /// <summary>
    /// ManaAmount (63) and Mana (64) are separate int slots. Writing one leaves the other
    /// unchanged.
    /// </summary>
    public void AddManaAmount(int newValue) {
        var componentIndex = 63;
        var component = (ManaAmountComponent)CreateComponent(componentIndex, typeof(ManaAmountComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceManaAmount(int newValue) {
        var componentIndex = 63;
        var component = (ManaAmountComponent)CreateComponent(componentIndex, typeof(ManaAmountComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveManaAmount() {
        RemoveComponent(63);
    }
    public ManaComponent mana { get { return (ManaComponent)GetComponent(64); } }
    public bool hasMana { get { return HasComponent(64); } }
    /// <summary>
    /// Mana is stored as an unclamped int. ReplaceMana(mana.value - 10) when mana.value is 4 stores
    /// -6.
    /// </summary>
    public void AddMana(int newValue) {
        var componentIndex = 64;
        var component = (ManaComponent)CreateComponent(componentIndex, typeof(ManaComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMana(int newValue) {
        var componentIndex = 64;
        var component = (ManaComponent)CreateComponent(componentIndex, typeof(ManaComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMana() {
        RemoveComponent(64);
    }
    public ManaListenerComponent manaListener { get { return (ManaListenerComponent)GetComponent(65); } }
    public bool hasManaListener { get { return HasComponent(65); } }
    public void AddManaListener(System.Collections.Generic.List<IManaListener> newValue) {
        var componentIndex = 65;
        var component = (ManaListenerComponent)CreateComponent(componentIndex, typeof(ManaListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceManaListener(System.Collections.Generic.List<IManaListener> newValue) {
        var componentIndex = 65;
        var component = (ManaListenerComponent)CreateComponent(componentIndex, typeof(ManaListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveManaListener() {
        RemoveComponent(65);
    }

    /// <summary>
    /// Adds an IManaListener to slot 65. The list keeps a reference to the listener, and so keeps
    /// it reachable, until it is removed.
    /// </summary>
    public void AddManaListener(IManaListener value) {
        var list = hasManaListener ? manaListener.value : new List<IManaListener>();
        list.Add(value);
        ReplaceManaListener(list);
    }

    /// <summary>
    /// Reads manaListener first, so it throws on an empty slot 65. A false flag leaves an empty
    /// list attached.
    /// </summary>
    public void RemoveManaListener(IManaListener value, bool removeComponentWhenEmpty = true) {
        var list = manaListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveManaListener();
        } else {
            ReplaceManaListener(list);
        }
    }
    public MonsterTypeComponent monsterType { get { return (MonsterTypeComponent)GetComponent(67); } }
    public bool hasMonsterType { get { return HasComponent(67); } }
    /// <summary>
    /// Slot 67 holds one MonsterType. Replacing it does not touch the isMonster marker at 66.
    /// </summary>
    public void AddMonsterType(MonsterType newValue) {
        var componentIndex = 67;
        var component = (MonsterTypeComponent)CreateComponent(componentIndex, typeof(MonsterTypeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMonsterType(MonsterType newValue) {
        var componentIndex = 67;
        var component = (MonsterTypeComponent)CreateComponent(componentIndex, typeof(MonsterTypeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMonsterType() {
        RemoveComponent(67);
    }
    public MoveAccelerationComponent moveAcceleration { get { return (MoveAccelerationComponent)GetComponent(69); } }
    public bool hasMoveAcceleration { get { return HasComponent(69); } }
    /// <summary>
    /// The acceleration float in slot 69 is stored as given, including zero and negative values.
    /// </summary>
    public void AddMoveAcceleration(float newValue) {
        var componentIndex = 69;
        var component = (MoveAccelerationComponent)CreateComponent(componentIndex, typeof(MoveAccelerationComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMoveAcceleration(float newValue) {
        var componentIndex = 69;
        var component = (MoveAccelerationComponent)CreateComponent(componentIndex, typeof(MoveAccelerationComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMoveAcceleration() {
        RemoveComponent(69);
    }
    public MoveDirectionComponent moveDirection { get { return (MoveDirectionComponent)GetComponent(70); } }
    public bool hasMoveDirection { get { return HasComponent(70); } }
    /// <summary>
    /// Slot 70 applies no normalisation, so a direction of any length reaches the stored value
    /// unchanged.
    /// </summary>
    public void AddMoveDirection(UnityEngine.Vector2 newValue) {
        var componentIndex = 70;
        var component = (MoveDirectionComponent)CreateComponent(componentIndex, typeof(MoveDirectionComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMoveDirection(UnityEngine.Vector2 newValue) {
        var componentIndex = 70;
        var component = (MoveDirectionComponent)CreateComponent(componentIndex, typeof(MoveDirectionComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMoveDirection() {
        RemoveComponent(70);
    }
    public MoveSpeedComponent moveSpeed { get { return (MoveSpeedComponent)GetComponent(71); } }
    public bool hasMoveSpeed { get { return HasComponent(71); } }
    /// <summary>
    /// Base speed in slot 71. The multiplier at slot 72 is not applied here: a speed of 3 with a
    /// multiplier of 1.5 stays stored as 3.
    /// </summary>
    public void AddMoveSpeed(float newValue) {
        var componentIndex = 71;
        var component = (MoveSpeedComponent)CreateComponent(componentIndex, typeof(MoveSpeedComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMoveSpeed(float newValue) {
        var componentIndex = 71;
        var component = (MoveSpeedComponent)CreateComponent(componentIndex, typeof(MoveSpeedComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMoveSpeed() {
        RemoveComponent(71);
    }
    public MoveSpeedMultiplierComponent moveSpeedMultiplier { get { return (MoveSpeedMultiplierComponent)GetComponent(72); } }
    public bool hasMoveSpeedMultiplier { get { return HasComponent(72); } }
    /// <summary>
    /// The multiplier in slot 72 is stored as given. A value of 0 is kept, and nothing here
    /// multiplies it into moveSpeed.
    /// </summary>
    public void AddMoveSpeedMultiplier(float newValue) {
        var componentIndex = 72;
        var component = (MoveSpeedMultiplierComponent)CreateComponent(componentIndex, typeof(MoveSpeedMultiplierComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMoveSpeedMultiplier(float newValue) {
        var componentIndex = 72;
        var component = (MoveSpeedMultiplierComponent)CreateComponent(componentIndex, typeof(MoveSpeedMultiplierComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMoveSpeedMultiplier() {
        RemoveComponent(72);
    }
    public MovingTimeComponent movingTime { get { return (MovingTimeComponent)GetComponent(75); } }
    public bool hasMovingTime { get { return HasComponent(75); } }
    /// <summary>
    /// The float in slot 75 is not advanced by this class. It changes only through Replace or
    /// direct writes.
    /// </summary>
    public void AddMovingTime(float newValue) {
        var componentIndex = 75;
        var component = (MovingTimeComponent)CreateComponent(componentIndex, typeof(MovingTimeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceMovingTime(float newValue) {
        var componentIndex = 75;
        var component = (MovingTimeComponent)CreateComponent(componentIndex, typeof(MovingTimeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveMovingTime() {
        RemoveComponent(75);
    }
    public OwnerComponent owner { get { return (OwnerComponent)GetComponent(78); } }
    public bool hasOwner { get { return HasComponent(78); } }
    public void AddOwner(GameEntity newValue) {
        var componentIndex = 78;
        var component = (OwnerComponent)CreateComponent(componentIndex, typeof(OwnerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Replace swaps the owner reference in one step, so hasOwner never reads false between the old
    /// and new owner. RemoveOwner followed by AddOwner would empty slot 78 in between.
    /// </summary>
    public void ReplaceOwner(GameEntity newValue) {
        var componentIndex = 78;
        var component = (OwnerComponent)CreateComponent(componentIndex, typeof(OwnerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveOwner() {
        RemoveComponent(78);
    }
    /// <summary>
    /// Slot 79 holds nine IntStat fields. Each Add or Replace sets all nine, so changing one stat
    /// means passing the other eight back in, read from passiveStats.
    /// </summary>
    public PassiveStatsComponent passiveStats { get { return (PassiveStatsComponent)GetComponent(79); } }
    public bool hasPassiveStats { get { return HasComponent(79); } }
    /// <summary>
    /// Parameter order is healpawBuff, critChance, manaRegen, lifeSteal, expIncrease, goldIncrease,
    /// goldSteal, spellCostReduction, smashStrikeChance. All share the IntStat type, so swapping
    /// two arguments still compiles and stores them in the wrong fields.
    /// </summary>
    public void AddPassiveStats(IntStat newHealpawBuff, IntStat newCritChance, IntStat newManaRegen, IntStat newLifeSteal, IntStat newExpIncrease, IntStat newGoldIncrease, IntStat newGoldSteal, IntStat newSpellCostReduction, IntStat newSmashStrikeChance) {
        var componentIndex = 79;
        var component = (PassiveStatsComponent)CreateComponent(componentIndex, typeof(PassiveStatsComponent));
        component.healpawBuff = newHealpawBuff;
        component.critChance = newCritChance;
        component.manaRegen = newManaRegen;
        component.lifeSteal = newLifeSteal;
        component.expIncrease = newExpIncrease;
        component.goldIncrease = newGoldIncrease;
        component.goldSteal = newGoldSteal;
        component.spellCostReduction = newSpellCostReduction;
        component.smashStrikeChance = newSmashStrikeChance;
        AddComponent(componentIndex, component);
    }
    public void ReplacePassiveStats(IntStat newHealpawBuff, IntStat newCritChance, IntStat newManaRegen, IntStat newLifeSteal, IntStat newExpIncrease, IntStat newGoldIncrease, IntStat newGoldSteal, IntStat newSpellCostReduction, IntStat newSmashStrikeChance) {
        var componentIndex = 79;
        var component = (PassiveStatsComponent)CreateComponent(componentIndex, typeof(PassiveStatsComponent));
        component.healpawBuff = newHealpawBuff;
        component.critChance = newCritChance;
        component.manaRegen = newManaRegen;
        component.lifeSteal = newLifeSteal;
        component.expIncrease = newExpIncrease;
        component.goldIncrease = newGoldIncrease;
        component.goldSteal = newGoldSteal;
        component.spellCostReduction = newSpellCostReduction;
        component.smashStrikeChance = newSmashStrikeChance;
        ReplaceComponent(componentIndex, component);
    }
    public void RemovePassiveStats() {
        RemoveComponent(79);
    }
    public PlayerCharacterComponent playerCharacter { get { return (PlayerCharacterComponent)GetComponent(80); } }
    public bool hasPlayerCharacter { get { return HasComponent(80); } }
    /// <summary>
    /// Slot 80 stores the PlayerCharacter reference. Remove only detaches it and does not affect
    /// the referenced object.
    /// </summary>
    public void AddPlayerCharacter(PlayerCharacter newValue) {
        var componentIndex = 80;
        var component = (PlayerCharacterComponent)CreateComponent(componentIndex, typeof(PlayerCharacterComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplacePlayerCharacter(PlayerCharacter newValue) {
        var componentIndex = 80;
        var component = (PlayerCharacterComponent)CreateComponent(componentIndex, typeof(PlayerCharacterComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemovePlayerCharacter() {
        RemoveComponent(80);
    }
    public PlayerIdComponent playerId { get { return (PlayerIdComponent)GetComponent(82); } }
    public bool hasPlayerId { get { return HasComponent(82); } }
    public void AddPlayerId(int newValue) {
        var componentIndex = 82;
        var component = (PlayerIdComponent)CreateComponent(componentIndex, typeof(PlayerIdComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Replace keeps hasPlayerId true throughout. RemovePlayerId followed by AddPlayerId would
    /// empty slot 82 in between and raise a remove and then an add.
    /// </summary>
    public void ReplacePlayerId(int newValue) {
        var componentIndex = 82;
        var component = (PlayerIdComponent)CreateComponent(componentIndex, typeof(PlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemovePlayerId() {
        RemoveComponent(82);
    }
    public PlayerIdListenerComponent playerIdListener { get { return (PlayerIdListenerComponent)GetComponent(83); } }
    public bool hasPlayerIdListener { get { return HasComponent(83); } }
    public void AddPlayerIdListener(System.Collections.Generic.List<IPlayerIdListener> newValue) {
        var componentIndex = 83;
        var component = (PlayerIdListenerComponent)CreateComponent(componentIndex, typeof(PlayerIdListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplacePlayerIdListener(System.Collections.Generic.List<IPlayerIdListener> newValue) {
        var componentIndex = 83;
        var component = (PlayerIdListenerComponent)CreateComponent(componentIndex, typeof(PlayerIdListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemovePlayerIdListener() {
        RemoveComponent(83);
    }

    /// <summary>
    /// Appends to slot 83's list, which is separate from the removed-listener list at 84.
    /// </summary>
    public void AddPlayerIdListener(IPlayerIdListener value) {
        var list = hasPlayerIdListener ? playerIdListener.value : new List<IPlayerIdListener>();
        list.Add(value);
        ReplacePlayerIdListener(list);
    }

    public void RemovePlayerIdListener(IPlayerIdListener value, bool removeComponentWhenEmpty = true) {
        var list = playerIdListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemovePlayerIdListener();
        } else {
            ReplacePlayerIdListener(list);
        }
    }
    public PlayerIdRemovedListenerComponent playerIdRemovedListener { get { return (PlayerIdRemovedListenerComponent)GetComponent(84); } }
    public bool hasPlayerIdRemovedListener { get { return HasComponent(84); } }
    public void AddPlayerIdRemovedListener(System.Collections.Generic.List<IPlayerIdRemovedListener> newValue) {
        var componentIndex = 84;
        var component = (PlayerIdRemovedListenerComponent)CreateComponent(componentIndex, typeof(PlayerIdRemovedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplacePlayerIdRemovedListener(System.Collections.Generic.List<IPlayerIdRemovedListener> newValue) {
        var componentIndex = 84;
        var component = (PlayerIdRemovedListenerComponent)CreateComponent(componentIndex, typeof(PlayerIdRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemovePlayerIdRemovedListener() {
        RemoveComponent(84);
    }

    /// <summary>
    /// Registers in slot 84's list only. Being registered here does not place the listener in slot
    /// 83.
    /// </summary>
    public void AddPlayerIdRemovedListener(IPlayerIdRemovedListener value) {
        var list = hasPlayerIdRemovedListener ? playerIdRemovedListener.value : new List<IPlayerIdRemovedListener>();
        list.Add(value);
        ReplacePlayerIdRemovedListener(list);
    }

    public void RemovePlayerIdRemovedListener(IPlayerIdRemovedListener value, bool removeComponentWhenEmpty = true) {
        var list = playerIdRemovedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemovePlayerIdRemovedListener();
        } else {
            ReplacePlayerIdRemovedListener(list);
        }
    }
    public PositionComponent position { get { return (PositionComponent)GetComponent(85); } }
    public bool hasPosition { get { return HasComponent(85); } }
    /// <summary>
    /// The Vector3 in slot 85 is copied in by value. The component keeps its own copy, so later
    /// edits to the caller's vector do not move the entity.
    /// </summary>
    public void AddPosition(UnityEngine.Vector3 newValue) {
        var componentIndex = 85;
        var component = (PositionComponent)CreateComponent(componentIndex, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Each call takes a fresh or pooled PositionComponent rather than editing the current one,
    /// which is what lets the replace event fire. A per-frame caller therefore performs one pool
    /// pop and one pool push per call.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue) {
        var componentIndex = 85;
        var component = (PositionComponent)CreateComponent(componentIndex, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemovePosition() {
        RemoveComponent(85);
    }
    public ProjectileArmingTimeComponent projectileArmingTime { get { return (ProjectileArmingTimeComponent)GetComponent(87); } }
    public bool hasProjectileArmingTime { get { return HasComponent(87); } }
    /// <summary>
    /// The float in slot 87 is stored as given and is not counted down here.
    /// </summary>
    public void AddProjectileArmingTime(float newValue) {
        var componentIndex = 87;
        var component = (ProjectileArmingTimeComponent)CreateComponent(componentIndex, typeof(ProjectileArmingTimeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileArmingTime(float newValue) {
        var componentIndex = 87;
        var component = (ProjectileArmingTimeComponent)CreateComponent(componentIndex, typeof(ProjectileArmingTimeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileArmingTime() {
        RemoveComponent(87);
    }
    public ProjectileAttackComponent projectileAttack { get { return (ProjectileAttackComponent)GetComponent(88); } }
    public bool hasProjectileAttack { get { return HasComponent(88); } }
    /// <summary>
    /// Slot 88 holds a source GameEntity reference. Nothing here checks that the source is still
    /// alive or non-null.
    /// </summary>
    public void AddProjectileAttack(GameEntity newSource) {
        var componentIndex = 88;
        var component = (ProjectileAttackComponent)CreateComponent(componentIndex, typeof(ProjectileAttackComponent));
        component.source = newSource;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileAttack(GameEntity newSource) {
        var componentIndex = 88;
        var component = (ProjectileAttackComponent)CreateComponent(componentIndex, typeof(ProjectileAttackComponent));
        component.source = newSource;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileAttack() {
        RemoveComponent(88);
    }
    public ProjectileCommandComponent projectileCommand { get { return (ProjectileCommandComponent)GetComponent(89); } }
    public bool hasProjectileCommand { get { return HasComponent(89); } }
    /// <summary>
    /// Slot 89 stores one ProjectileCommand. Add throws if a command is already present.
    /// </summary>
    public void AddProjectileCommand(ProjectileCommand newValue) {
        var componentIndex = 89;
        var component = (ProjectileCommandComponent)CreateComponent(componentIndex, typeof(ProjectileCommandComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileCommand(ProjectileCommand newValue) {
        var componentIndex = 89;
        var component = (ProjectileCommandComponent)CreateComponent(componentIndex, typeof(ProjectileCommandComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileCommand() {
        RemoveComponent(89);
    }
    public ProjectileLaunchParamsComponent projectileLaunchParams { get { return (ProjectileLaunchParamsComponent)GetComponent(90); } }
    public bool hasProjectileLaunchParams { get { return HasComponent(90); } }
    /// <summary>
    /// Slot 90 stores one ProjectileLaunchParams value in its value field.
    /// </summary>
    public void AddProjectileLaunchParams(ProjectileLaunchParams newValue) {
        var componentIndex = 90;
        var component = (ProjectileLaunchParamsComponent)CreateComponent(componentIndex, typeof(ProjectileLaunchParamsComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileLaunchParams(ProjectileLaunchParams newValue) {
        var componentIndex = 90;
        var component = (ProjectileLaunchParamsComponent)CreateComponent(componentIndex, typeof(ProjectileLaunchParamsComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileLaunchParams() {
        RemoveComponent(90);
    }
    public ProjectileMotionPhaseComponent projectileMotionPhase { get { return (ProjectileMotionPhaseComponent)GetComponent(91); } }
    public bool hasProjectileMotionPhase { get { return HasComponent(91); } }
    /// <summary>
    /// Stores seven values as given. Example: AddProjectileMotionPhase(type, 0, 0, 5, 1, 2, 8)
    /// records speed 5 with range 1 and bounds 2 to 8. No random pick within the range and no
    /// clamping to the bounds happens here, so a minSpeed above maxSpeed is accepted.
    /// </summary>
    public void AddProjectileMotionPhase(CatQuest.Projectiles.MotionDriverType newDriverType, float newAcceleration, float newAccelerationRange, float newSpeed, float newSpeedRange, float newMinSpeed, float newMaxSpeed) {
        var componentIndex = 91;
        var component = (ProjectileMotionPhaseComponent)CreateComponent(componentIndex, typeof(ProjectileMotionPhaseComponent));
        component.driverType = newDriverType;
        component.acceleration = newAcceleration;
        component.accelerationRange = newAccelerationRange;
        component.speed = newSpeed;
        component.speedRange = newSpeedRange;
        component.minSpeed = newMinSpeed;
        component.maxSpeed = newMaxSpeed;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileMotionPhase(CatQuest.Projectiles.MotionDriverType newDriverType, float newAcceleration, float newAccelerationRange, float newSpeed, float newSpeedRange, float newMinSpeed, float newMaxSpeed) {
        var componentIndex = 91;
        var component = (ProjectileMotionPhaseComponent)CreateComponent(componentIndex, typeof(ProjectileMotionPhaseComponent));
        component.driverType = newDriverType;
        component.acceleration = newAcceleration;
        component.accelerationRange = newAccelerationRange;
        component.speed = newSpeed;
        component.speedRange = newSpeedRange;
        component.minSpeed = newMinSpeed;
        component.maxSpeed = newMaxSpeed;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileMotionPhase() {
        RemoveComponent(91);
    }
    /// <summary>
    /// Slot 92 holds ten fields. Updating one of them, such as timeAlive, through Replace means
    /// passing the other nine, normally read from projectileState.
    /// </summary>
    public ProjectileStateComponent projectileState { get { return (ProjectileStateComponent)GetComponent(92); } }
    public bool hasProjectileState { get { return HasComponent(92); } }
    public void AddProjectileState(int newCurrentMotionPhaseIndex, UnityEngine.Vector3 newLaunchPosition, UnityEngine.Vector3 newCurrentPosition, UnityEngine.Vector3 newTargetPosition, UnityEngine.Vector3 newThrowVector, CatQuest.Projectiles.MotionPhase newCurrentPhase, CatQuest.Projectiles.MotionPhase newNextPhase, float newDistanceTravelled, float newTimeAlive, bool newArrivedAtTarget) {
        var componentIndex = 92;
        var component = (ProjectileStateComponent)CreateComponent(componentIndex, typeof(ProjectileStateComponent));
        component.currentMotionPhaseIndex = newCurrentMotionPhaseIndex;
        component.launchPosition = newLaunchPosition;
        component.currentPosition = newCurrentPosition;
        component.targetPosition = newTargetPosition;
        component.throwVector = newThrowVector;
        component.currentPhase = newCurrentPhase;
        component.nextPhase = newNextPhase;
        component.distanceTravelled = newDistanceTravelled;
        component.timeAlive = newTimeAlive;
        component.arrivedAtTarget = newArrivedAtTarget;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// currentPhase, nextPhase and currentMotionPhaseIndex are stored independently. Nothing here
    /// checks that the index matches the phases passed in.
    /// </summary>
    public void ReplaceProjectileState(int newCurrentMotionPhaseIndex, UnityEngine.Vector3 newLaunchPosition, UnityEngine.Vector3 newCurrentPosition, UnityEngine.Vector3 newTargetPosition, UnityEngine.Vector3 newThrowVector, CatQuest.Projectiles.MotionPhase newCurrentPhase, CatQuest.Projectiles.MotionPhase newNextPhase, float newDistanceTravelled, float newTimeAlive, bool newArrivedAtTarget) {
        var componentIndex = 92;
        var component = (ProjectileStateComponent)CreateComponent(componentIndex, typeof(ProjectileStateComponent));
        component.currentMotionPhaseIndex = newCurrentMotionPhaseIndex;
        component.launchPosition = newLaunchPosition;
        component.currentPosition = newCurrentPosition;
        component.targetPosition = newTargetPosition;
        component.throwVector = newThrowVector;
        component.currentPhase = newCurrentPhase;
        component.nextPhase = newNextPhase;
        component.distanceTravelled = newDistanceTravelled;
        component.timeAlive = newTimeAlive;
        component.arrivedAtTarget = newArrivedAtTarget;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileState() {
        RemoveComponent(92);
    }
    public ProjectileStatsComponent projectileStats { get { return (ProjectileStatsComponent)GetComponent(93); } }
    public bool hasProjectileStats { get { return HasComponent(93); } }
    /// <summary>
    /// Stores the flat damage, damageBuff, usePercentageDamage, both percentages and the element
    /// together. This class does not choose between flat and percentage damage; it only records all
    /// six.
    /// </summary>
    public void AddProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var componentIndex = 93;
        var component = (ProjectileStatsComponent)CreateComponent(componentIndex, typeof(ProjectileStatsComponent));
        component.damage = newDamage;
        component.damageBuff = newDamageBuff;
        component.usePercentageDamage = newUsePercentageDamage;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.percentageDamageToEnemy = newPercentageDamageToEnemy;
        component.elementalType = newElementalType;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var componentIndex = 93;
        var component = (ProjectileStatsComponent)CreateComponent(componentIndex, typeof(ProjectileStatsComponent));
        component.damage = newDamage;
        component.damageBuff = newDamageBuff;
        component.usePercentageDamage = newUsePercentageDamage;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.percentageDamageToEnemy = newPercentageDamageToEnemy;
        component.elementalType = newElementalType;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileStats() {
        RemoveComponent(93);
    }
    public ProjectileTargetEntityComponent projectileTargetEntity { get { return (ProjectileTargetEntityComponent)GetComponent(94); } }
    public bool hasProjectileTargetEntity { get { return HasComponent(94); } }
    /// <summary>
    /// A target entity (slot 94) and a target position (slot 95) are separate components. A
    /// projectile may hold both, either or neither.
    /// </summary>
    public void AddProjectileTargetEntity(GameEntity newValue) {
        var componentIndex = 94;
        var component = (ProjectileTargetEntityComponent)CreateComponent(componentIndex, typeof(ProjectileTargetEntityComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileTargetEntity(GameEntity newValue) {
        var componentIndex = 94;
        var component = (ProjectileTargetEntityComponent)CreateComponent(componentIndex, typeof(ProjectileTargetEntityComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileTargetEntity() {
        RemoveComponent(94);
    }
    public ProjectileTargetPositionComponent projectileTargetPosition { get { return (ProjectileTargetPositionComponent)GetComponent(95); } }
    public bool hasProjectileTargetPosition { get { return HasComponent(95); } }
    public void AddProjectileTargetPosition(UnityEngine.Vector3 newValue) {
        var componentIndex = 95;
        var component = (ProjectileTargetPositionComponent)CreateComponent(componentIndex, typeof(ProjectileTargetPositionComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileTargetPosition(UnityEngine.Vector3 newValue) {
        var componentIndex = 95;
        var component = (ProjectileTargetPositionComponent)CreateComponent(componentIndex, typeof(ProjectileTargetPositionComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileTargetPosition() {
        RemoveComponent(95);
    }
    public ProjectileViewComponent projectileView { get { return (ProjectileViewComponent)GetComponent(96); } }
    public bool hasProjectileView { get { return HasComponent(96); } }
    /// <summary>
    /// Slot 96 references a ProjectileView. Removing the component detaches the reference only.
    /// </summary>
    public void AddProjectileView(ProjectileView newValue) {
        var componentIndex = 96;
        var component = (ProjectileViewComponent)CreateComponent(componentIndex, typeof(ProjectileViewComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileView(ProjectileView newValue) {
        var componentIndex = 96;
        var component = (ProjectileViewComponent)CreateComponent(componentIndex, typeof(ProjectileViewComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileView() {
        RemoveComponent(96);
    }
    public ProjectileViewControllerComponent projectileViewController { get { return (ProjectileViewControllerComponent)GetComponent(97); } }
    public bool hasProjectileViewController { get { return HasComponent(97); } }
    /// <summary>
    /// Slot 97 holds a ProjectileViewController, separate from the ProjectileView at 96. Replacing
    /// one leaves the other as it was.
    /// </summary>
    public void AddProjectileViewController(ProjectileViewController newValue) {
        var componentIndex = 97;
        var component = (ProjectileViewControllerComponent)CreateComponent(componentIndex, typeof(ProjectileViewControllerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileViewController(ProjectileViewController newValue) {
        var componentIndex = 97;
        var component = (ProjectileViewControllerComponent)CreateComponent(componentIndex, typeof(ProjectileViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileViewController() {
        RemoveComponent(97);
    }
    public ProjectileViewTrailComponent projectileViewTrail { get { return (ProjectileViewTrailComponent)GetComponent(98); } }
    public bool hasProjectileViewTrail { get { return HasComponent(98); } }
    /// <summary>
    /// Slot 98 holds a ProjectileViewTrail reference, independent of slots 96 and 97.
    /// </summary>
    public void AddProjectileViewTrail(ProjectileViewTrail newValue) {
        var componentIndex = 98;
        var component = (ProjectileViewTrailComponent)CreateComponent(componentIndex, typeof(ProjectileViewTrailComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceProjectileViewTrail(ProjectileViewTrail newValue) {
        var componentIndex = 98;
        var component = (ProjectileViewTrailComponent)CreateComponent(componentIndex, typeof(ProjectileViewTrailComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveProjectileViewTrail() {
        RemoveComponent(98);
    }
    public RangedWeaponHPReductionComponent rangedWeaponHPReduction { get { return (RangedWeaponHPReductionComponent)GetComponent(100); } }
    public bool hasRangedWeaponHPReduction { get { return HasComponent(100); } }
    /// <summary>
    /// percentage is stored as given. Whether a value such as 0.2 or 20 means a fifth depends on
    /// the code that reads it, since nothing here scales it.
    /// </summary>
    public void AddRangedWeaponHPReduction(float newPercentage) {
        var componentIndex = 100;
        var component = (RangedWeaponHPReductionComponent)CreateComponent(componentIndex, typeof(RangedWeaponHPReductionComponent));
        component.percentage = newPercentage;
        AddComponent(componentIndex, component);
    }
    public void ReplaceRangedWeaponHPReduction(float newPercentage) {
        var componentIndex = 100;
        var component = (RangedWeaponHPReductionComponent)CreateComponent(componentIndex, typeof(RangedWeaponHPReductionComponent));
        component.percentage = newPercentage;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveRangedWeaponHPReduction() {
        RemoveComponent(100);
    }
    public RangedWeaponHPReductionListenerComponent rangedWeaponHPReductionListener { get { return (RangedWeaponHPReductionListenerComponent)GetComponent(101); } }
    public bool hasRangedWeaponHPReductionListener { get { return HasComponent(101); } }
    public void AddRangedWeaponHPReductionListener(System.Collections.Generic.List<IRangedWeaponHPReductionListener> newValue) {
        var componentIndex = 101;
        var component = (RangedWeaponHPReductionListenerComponent)CreateComponent(componentIndex, typeof(RangedWeaponHPReductionListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceRangedWeaponHPReductionListener(System.Collections.Generic.List<IRangedWeaponHPReductionListener> newValue) {
        var componentIndex = 101;
        var component = (RangedWeaponHPReductionListenerComponent)CreateComponent(componentIndex, typeof(RangedWeaponHPReductionListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveRangedWeaponHPReductionListener() {
        RemoveComponent(101);
    }

    /// <summary>
    /// Appends to slot 101's list. The removed-listener list for the same value sits in slot 102
    /// and is not affected.
    /// </summary>
    public void AddRangedWeaponHPReductionListener(IRangedWeaponHPReductionListener value) {
        var list = hasRangedWeaponHPReductionListener ? rangedWeaponHPReductionListener.value : new List<IRangedWeaponHPReductionListener>();
        list.Add(value);
        ReplaceRangedWeaponHPReductionListener(list);
    }

    public void RemoveRangedWeaponHPReductionListener(IRangedWeaponHPReductionListener value, bool removeComponentWhenEmpty = true) {
        var list = rangedWeaponHPReductionListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveRangedWeaponHPReductionListener();
        } else {
            ReplaceRangedWeaponHPReductionListener(list);
        }
    }
    public RangedWeaponHPReductionRemovedListenerComponent rangedWeaponHPReductionRemovedListener { get { return (RangedWeaponHPReductionRemovedListenerComponent)GetComponent(102); } }
    public bool hasRangedWeaponHPReductionRemovedListener { get { return HasComponent(102); } }
    public void AddRangedWeaponHPReductionRemovedListener(System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> newValue) {
        var componentIndex = 102;
        var component = (RangedWeaponHPReductionRemovedListenerComponent)CreateComponent(componentIndex, typeof(RangedWeaponHPReductionRemovedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceRangedWeaponHPReductionRemovedListener(System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> newValue) {
        var componentIndex = 102;
        var component = (RangedWeaponHPReductionRemovedListenerComponent)CreateComponent(componentIndex, typeof(RangedWeaponHPReductionRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveRangedWeaponHPReductionRemovedListener() {
        RemoveComponent(102);
    }

    /// <summary>
    /// Registers in slot 102 only. A listener wanting both kinds of notification must also be added
    /// through AddRangedWeaponHPReductionListener.
    /// </summary>
    public void AddRangedWeaponHPReductionRemovedListener(IRangedWeaponHPReductionRemovedListener value) {
        var list = hasRangedWeaponHPReductionRemovedListener ? rangedWeaponHPReductionRemovedListener.value : new List<IRangedWeaponHPReductionRemovedListener>();
        list.Add(value);
        ReplaceRangedWeaponHPReductionRemovedListener(list);
    }

    public void RemoveRangedWeaponHPReductionRemovedListener(IRangedWeaponHPReductionRemovedListener value, bool removeComponentWhenEmpty = true) {
        var list = rangedWeaponHPReductionRemovedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveRangedWeaponHPReductionRemovedListener();
        } else {
            ReplaceRangedWeaponHPReductionRemovedListener(list);
        }
    }
    public ReviveCountComponent reviveCount { get { return (ReviveCountComponent)GetComponent(103); } }
    public bool hasReviveCount { get { return HasComponent(103); } }
    /// <summary>
    /// The count in slot 103 has no bounds, so decrementing past zero stores a negative number.
    /// </summary>
    public void AddReviveCount(int newValue) {
        var componentIndex = 103;
        var component = (ReviveCountComponent)CreateComponent(componentIndex, typeof(ReviveCountComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceReviveCount(int newValue) {
        var componentIndex = 103;
        var component = (ReviveCountComponent)CreateComponent(componentIndex, typeof(ReviveCountComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveReviveCount() {
        RemoveComponent(103);
    }
    public ReviveCountListenerComponent reviveCountListener { get { return (ReviveCountListenerComponent)GetComponent(104); } }
    public bool hasReviveCountListener { get { return HasComponent(104); } }
    public void AddReviveCountListener(System.Collections.Generic.List<IReviveCountListener> newValue) {
        var componentIndex = 104;
        var component = (ReviveCountListenerComponent)CreateComponent(componentIndex, typeof(ReviveCountListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceReviveCountListener(System.Collections.Generic.List<IReviveCountListener> newValue) {
        var componentIndex = 104;
        var component = (ReviveCountListenerComponent)CreateComponent(componentIndex, typeof(ReviveCountListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveReviveCountListener() {
        RemoveComponent(104);
    }

    /// <summary>
    /// Appends to slot 104's list, created on the first call.
    /// </summary>
    public void AddReviveCountListener(IReviveCountListener value) {
        var list = hasReviveCountListener ? reviveCountListener.value : new List<IReviveCountListener>();
        list.Add(value);
        ReplaceReviveCountListener(list);
    }

    public void RemoveReviveCountListener(IReviveCountListener value, bool removeComponentWhenEmpty = true) {
        var list = reviveCountListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveReviveCountListener();
        } else {
            ReplaceReviveCountListener(list);
        }
    }
    public ReviveCountRemovedListenerComponent reviveCountRemovedListener { get { return (ReviveCountRemovedListenerComponent)GetComponent(105); } }
    public bool hasReviveCountRemovedListener { get { return HasComponent(105); } }
    public void AddReviveCountRemovedListener(System.Collections.Generic.List<IReviveCountRemovedListener> newValue) {
        var componentIndex = 105;
        var component = (ReviveCountRemovedListenerComponent)CreateComponent(componentIndex, typeof(ReviveCountRemovedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceReviveCountRemovedListener(System.Collections.Generic.List<IReviveCountRemovedListener> newValue) {
        var componentIndex = 105;
        var component = (ReviveCountRemovedListenerComponent)CreateComponent(componentIndex, typeof(ReviveCountRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveReviveCountRemovedListener() {
        RemoveComponent(105);
    }

    /// <summary>
    /// Adds to slot 105, which is separate from slot 104. Removing a listener from one list does
    /// not remove it from the other.
    /// </summary>
    public void AddReviveCountRemovedListener(IReviveCountRemovedListener value) {
        var list = hasReviveCountRemovedListener ? reviveCountRemovedListener.value : new List<IReviveCountRemovedListener>();
        list.Add(value);
        ReplaceReviveCountRemovedListener(list);
    }

    public void RemoveReviveCountRemovedListener(IReviveCountRemovedListener value, bool removeComponentWhenEmpty = true) {
        var list = reviveCountRemovedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveReviveCountRemovedListener();
        } else {
            ReplaceReviveCountRemovedListener(list);
        }
    }
    public RevivedListenerComponent revivedListener { get { return (RevivedListenerComponent)GetComponent(107); } }
    public bool hasRevivedListener { get { return HasComponent(107); } }
    public void AddRevivedListener(System.Collections.Generic.List<IRevivedListener> newValue) {
        var componentIndex = 107;
        var component = (RevivedListenerComponent)CreateComponent(componentIndex, typeof(RevivedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceRevivedListener(System.Collections.Generic.List<IRevivedListener> newValue) {
        var componentIndex = 107;
        var component = (RevivedListenerComponent)CreateComponent(componentIndex, typeof(RevivedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveRevivedListener() {
        RemoveComponent(107);
    }

    /// <summary>
    /// Appends to slot 107's list. The list stays attached regardless of whether isRevived (106) is
    /// set.
    /// </summary>
    public void AddRevivedListener(IRevivedListener value) {
        var list = hasRevivedListener ? revivedListener.value : new List<IRevivedListener>();
        list.Add(value);
        ReplaceRevivedListener(list);
    }

    /// <summary>
    /// Throws on an empty slot 107. Otherwise it removes one matching entry and either clears the
    /// slot or re-attaches the list.
    /// </summary>
    public void RemoveRevivedListener(IRevivedListener value, bool removeComponentWhenEmpty = true) {
        var list = revivedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveRevivedListener();
        } else {
            ReplaceRevivedListener(list);
        }
    }
    /// <summary>
    /// GameEntity derives from Entitas.Entity, not a Unity Component, so this rigidbody2D property
    /// is unrelated to Unity's own rigidbody members. It simply returns the Rigidbody2D held in
    /// slot 108.
    /// </summary>
    public Rigidbody2DComponent rigidbody2D { get { return (Rigidbody2DComponent)GetComponent(108); } }
    public bool hasRigidbody2D { get { return HasComponent(108); } }
    public void AddRigidbody2D(UnityEngine.Rigidbody2D newValue) {
        var componentIndex = 108;
        var component = (Rigidbody2DComponent)CreateComponent(componentIndex, typeof(Rigidbody2DComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceRigidbody2D(UnityEngine.Rigidbody2D newValue) {
        var componentIndex = 108;
        var component = (Rigidbody2DComponent)CreateComponent(componentIndex, typeof(Rigidbody2DComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveRigidbody2D() {
        RemoveComponent(108);
    }
    public RollCommandComponent rollCommand { get { return (RollCommandComponent)GetComponent(109); } }
    public bool hasRollCommand { get { return HasComponent(109); } }
    /// <summary>
    /// Slot 109 holds direction, distance and lifetime. Example: AddRollCommand((1, 0), 3, 0.4f)
    /// stores those values with no normalisation or clamping.
    /// </summary>
    public void AddRollCommand(UnityEngine.Vector2 newDirection, float newDistance, float newLifetime) {
        var componentIndex = 109;
        var component = (RollCommandComponent)CreateComponent(componentIndex, typeof(RollCommandComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.lifetime = newLifetime;
        AddComponent(componentIndex, component);
    }
    public void ReplaceRollCommand(UnityEngine.Vector2 newDirection, float newDistance, float newLifetime) {
        var componentIndex = 109;
        var component = (RollCommandComponent)CreateComponent(componentIndex, typeof(RollCommandComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.lifetime = newLifetime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveRollCommand() {
        RemoveComponent(109);
    }
    public SetUnitFlagsComponent setUnitFlags { get { return (SetUnitFlagsComponent)GetComponent(111); } }
    public bool hasSetUnitFlags { get { return HasComponent(111); } }
    /// <summary>
    /// Slot 111 pairs a UnitFlags value with a target entity. Both are overwritten together on
    /// every Add or Replace.
    /// </summary>
    public void AddSetUnitFlags(UnitFlags newFlags, GameEntity newTarget) {
        var componentIndex = 111;
        var component = (SetUnitFlagsComponent)CreateComponent(componentIndex, typeof(SetUnitFlagsComponent));
        component.flags = newFlags;
        component.target = newTarget;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSetUnitFlags(UnitFlags newFlags, GameEntity newTarget) {
        var componentIndex = 111;
        var component = (SetUnitFlagsComponent)CreateComponent(componentIndex, typeof(SetUnitFlagsComponent));
        component.flags = newFlags;
        component.target = newTarget;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSetUnitFlags() {
        RemoveComponent(111);
    }
    public SizeComponent size { get { return (SizeComponent)GetComponent(112); } }
    public bool hasSize { get { return HasComponent(112); } }
    /// <summary>
    /// Size (112) is a Vector2, while UnitSize (137) is a single float. The two are independent
    /// slots, and setting one does not update the other.
    /// </summary>
    public void AddSize(UnityEngine.Vector2 newValue) {
        var componentIndex = 112;
        var component = (SizeComponent)CreateComponent(componentIndex, typeof(SizeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSize(UnityEngine.Vector2 newValue) {
        var componentIndex = 112;
        var component = (SizeComponent)CreateComponent(componentIndex, typeof(SizeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSize() {
        RemoveComponent(112);
    }
    public SpawnCommandComponent spawnCommand { get { return (SpawnCommandComponent)GetComponent(113); } }
    public bool hasSpawnCommand { get { return HasComponent(113); } }
    /// <summary>
    /// Stores level, position, facing and duration as given. The position and facing structs are
    /// copied in, and nothing here writes them into Position (85) or Facing (41).
    /// </summary>
    public void AddSpawnCommand(int newLevel, UnityEngine.Vector3 newPosition, UnityEngine.Vector2 newFacing, float newDuration) {
        var componentIndex = 113;
        var component = (SpawnCommandComponent)CreateComponent(componentIndex, typeof(SpawnCommandComponent));
        component.level = newLevel;
        component.position = newPosition;
        component.facing = newFacing;
        component.duration = newDuration;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpawnCommand(int newLevel, UnityEngine.Vector3 newPosition, UnityEngine.Vector2 newFacing, float newDuration) {
        var componentIndex = 113;
        var component = (SpawnCommandComponent)CreateComponent(componentIndex, typeof(SpawnCommandComponent));
        component.level = newLevel;
        component.position = newPosition;
        component.facing = newFacing;
        component.duration = newDuration;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpawnCommand() {
        RemoveComponent(113);
    }
    public SpawnedListenerComponent spawnedListener { get { return (SpawnedListenerComponent)GetComponent(115); } }
    public bool hasSpawnedListener { get { return HasComponent(115); } }
    public void AddSpawnedListener(System.Collections.Generic.List<ISpawnedListener> newValue) {
        var componentIndex = 115;
        var component = (SpawnedListenerComponent)CreateComponent(componentIndex, typeof(SpawnedListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpawnedListener(System.Collections.Generic.List<ISpawnedListener> newValue) {
        var componentIndex = 115;
        var component = (SpawnedListenerComponent)CreateComponent(componentIndex, typeof(SpawnedListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpawnedListener() {
        RemoveComponent(115);
    }

    /// <summary>
    /// Appends to slot 115's list. The listener stays registered whether or not isSpawned (114) is
    /// set.
    /// </summary>
    public void AddSpawnedListener(ISpawnedListener value) {
        var list = hasSpawnedListener ? spawnedListener.value : new List<ISpawnedListener>();
        list.Add(value);
        ReplaceSpawnedListener(list);
    }

    /// <summary>
    /// Reads spawnedListener first, so it throws when slot 115 is empty.
    /// </summary>
    public void RemoveSpawnedListener(ISpawnedListener value, bool removeComponentWhenEmpty = true) {
        var list = spawnedListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveSpawnedListener();
        } else {
            ReplaceSpawnedListener(list);
        }
    }
    public SpawnerComponent spawner { get { return (SpawnerComponent)GetComponent(116); } }
    public bool hasSpawner { get { return HasComponent(116); } }
    /// <summary>
    /// link, currentCount and spawnedCount are stored independently. Example: ReplaceSpawner(link,
    /// 2, 5) stores exactly 2 and 5, and nothing here relates one count to the other.
    /// </summary>
    public void AddSpawner(UnitSpawner newLink, int newCurrentCount, int newSpawnedCount) {
        var componentIndex = 116;
        var component = (SpawnerComponent)CreateComponent(componentIndex, typeof(SpawnerComponent));
        component.link = newLink;
        component.currentCount = newCurrentCount;
        component.spawnedCount = newSpawnedCount;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpawner(UnitSpawner newLink, int newCurrentCount, int newSpawnedCount) {
        var componentIndex = 116;
        var component = (SpawnerComponent)CreateComponent(componentIndex, typeof(SpawnerComponent));
        component.link = newLink;
        component.currentCount = newCurrentCount;
        component.spawnedCount = newSpawnedCount;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpawner() {
        RemoveComponent(116);
    }
    public SpawnerRefComponent spawnerRef { get { return (SpawnerRefComponent)GetComponent(117); } }
    public bool hasSpawnerRef { get { return HasComponent(117); } }
    /// <summary>
    /// Slot 117 holds a GameEntity reference. Adding it does not update the Spawner counters on the
    /// referenced entity.
    /// </summary>
    public void AddSpawnerRef(GameEntity newValue) {
        var componentIndex = 117;
        var component = (SpawnerRefComponent)CreateComponent(componentIndex, typeof(SpawnerRefComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpawnerRef(GameEntity newValue) {
        var componentIndex = 117;
        var component = (SpawnerRefComponent)CreateComponent(componentIndex, typeof(SpawnerRefComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpawnerRef() {
        RemoveComponent(117);
    }
    public SpellFlagsComponent spellFlags { get { return (SpellFlagsComponent)GetComponent(118); } }
    public bool hasSpellFlags { get { return HasComponent(118); } }
    /// <summary>
    /// Slot 118 holds a SpellFlags value. Replace overwrites it as a whole rather than combining it
    /// with the previous flags.
    /// </summary>
    public void AddSpellFlags(SpellFlags newValue) {
        var componentIndex = 118;
        var component = (SpellFlagsComponent)CreateComponent(componentIndex, typeof(SpellFlagsComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpellFlags(SpellFlags newValue) {
        var componentIndex = 118;
        var component = (SpellFlagsComponent)CreateComponent(componentIndex, typeof(SpellFlagsComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpellFlags() {
        RemoveComponent(118);
    }
    public SpellStatusRefComponent spellStatusRef { get { return (SpellStatusRefComponent)GetComponent(119); } }
    public bool hasSpellStatusRef { get { return HasComponent(119); } }
    /// <summary>
    /// The entries list is stored by reference, so caller and component share it. Editing that list
    /// changes what spellStatusRef.entries shows without any replace event.
    /// </summary>
    public void AddSpellStatusRef(System.Collections.Generic.List<SpellStatusStackEntry> newEntries) {
        var componentIndex = 119;
        var component = (SpellStatusRefComponent)CreateComponent(componentIndex, typeof(SpellStatusRefComponent));
        component.entries = newEntries;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpellStatusRef(System.Collections.Generic.List<SpellStatusStackEntry> newEntries) {
        var componentIndex = 119;
        var component = (SpellStatusRefComponent)CreateComponent(componentIndex, typeof(SpellStatusRefComponent));
        component.entries = newEntries;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpellStatusRef() {
        RemoveComponent(119);
    }
    public SpellStatusRefListenerComponent spellStatusRefListener { get { return (SpellStatusRefListenerComponent)GetComponent(120); } }
    public bool hasSpellStatusRefListener { get { return HasComponent(120); } }
    public void AddSpellStatusRefListener(System.Collections.Generic.List<ISpellStatusRefListener> newValue) {
        var componentIndex = 120;
        var component = (SpellStatusRefListenerComponent)CreateComponent(componentIndex, typeof(SpellStatusRefListenerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpellStatusRefListener(System.Collections.Generic.List<ISpellStatusRefListener> newValue) {
        var componentIndex = 120;
        var component = (SpellStatusRefListenerComponent)CreateComponent(componentIndex, typeof(SpellStatusRefListenerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpellStatusRefListener() {
        RemoveComponent(120);
    }

    /// <summary>
    /// Appends to slot 120's list. Its listeners are stored separately from the entries list in
    /// slot 119.
    /// </summary>
    public void AddSpellStatusRefListener(ISpellStatusRefListener value) {
        var list = hasSpellStatusRefListener ? spellStatusRefListener.value : new List<ISpellStatusRefListener>();
        list.Add(value);
        ReplaceSpellStatusRefListener(list);
    }

    /// <summary>
    /// Removes one listener from slot 120, clearing the slot when the list becomes empty and the
    /// flag is true.
    /// </summary>
    public void RemoveSpellStatusRefListener(ISpellStatusRefListener value, bool removeComponentWhenEmpty = true) {
        var list = spellStatusRefListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveSpellStatusRefListener();
        } else {
            ReplaceSpellStatusRefListener(list);
        }
    }
    public SpikeTrapBaseDataComponent spikeTrapBaseData { get { return (SpikeTrapBaseDataComponent)GetComponent(121); } }
    public bool hasSpikeTrapBaseData { get { return HasComponent(121); } }
    /// <summary>
    /// Nine values in a fixed order. Three are bools and three are floats, so swapping
    /// activateOnTouch, alwaysLive or startLive, or hideDelay, percentageDamageToPlayer or
    /// damageInterval, still compiles. The durations list and the Transform are stored by
    /// reference.
    /// </summary>
    public void AddSpikeTrapBaseData(bool newActivateOnTouch, float newHideDelay, bool newAlwaysLive, System.Collections.Generic.List<float> newDurations, bool newStartLive, float newPercentageDamageToPlayer, int newFlatDamageToEnemy, float newDamageInterval, UnityEngine.Transform newTransform) {
        var componentIndex = 121;
        var component = (SpikeTrapBaseDataComponent)CreateComponent(componentIndex, typeof(SpikeTrapBaseDataComponent));
        component.activateOnTouch = newActivateOnTouch;
        component.hideDelay = newHideDelay;
        component.alwaysLive = newAlwaysLive;
        component.durations = newDurations;
        component.startLive = newStartLive;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.flatDamageToEnemy = newFlatDamageToEnemy;
        component.damageInterval = newDamageInterval;
        component.transform = newTransform;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Replace rebuilds all nine fields. Changing a single setting requires reading the others from
    /// spikeTrapBaseData and passing them back in.
    /// </summary>
    public void ReplaceSpikeTrapBaseData(bool newActivateOnTouch, float newHideDelay, bool newAlwaysLive, System.Collections.Generic.List<float> newDurations, bool newStartLive, float newPercentageDamageToPlayer, int newFlatDamageToEnemy, float newDamageInterval, UnityEngine.Transform newTransform) {
        var componentIndex = 121;
        var component = (SpikeTrapBaseDataComponent)CreateComponent(componentIndex, typeof(SpikeTrapBaseDataComponent));
        component.activateOnTouch = newActivateOnTouch;
        component.hideDelay = newHideDelay;
        component.alwaysLive = newAlwaysLive;
        component.durations = newDurations;
        component.startLive = newStartLive;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.flatDamageToEnemy = newFlatDamageToEnemy;
        component.damageInterval = newDamageInterval;
        component.transform = newTransform;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpikeTrapBaseData() {
        RemoveComponent(121);
    }
    public SpikeTrapComponent spikeTrap { get { return (SpikeTrapComponent)GetComponent(122); } }
    public bool hasSpikeTrap { get { return HasComponent(122); } }
    /// <summary>
    /// Slot 122 holds the SpikeTrapBehaviour reference, separate from the base data at 121.
    /// </summary>
    public void AddSpikeTrap(SpikeTrapBehaviour newValue) {
        var componentIndex = 122;
        var component = (SpikeTrapComponent)CreateComponent(componentIndex, typeof(SpikeTrapComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpikeTrap(SpikeTrapBehaviour newValue) {
        var componentIndex = 122;
        var component = (SpikeTrapComponent)CreateComponent(componentIndex, typeof(SpikeTrapComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpikeTrap() {
        RemoveComponent(122);
    }
    public SpikeTrapSpawnerComponent spikeTrapSpawner { get { return (SpikeTrapSpawnerComponent)GetComponent(123); } }
    public bool hasSpikeTrapSpawner { get { return HasComponent(123); } }
    /// <summary>
    /// Slot 123 stores a SpikeTrapSpawner reference, independent of slots 121 and 122.
    /// </summary>
    public void AddSpikeTrapSpawner(SpikeTrapSpawner newValue) {
        var componentIndex = 123;
        var component = (SpikeTrapSpawnerComponent)CreateComponent(componentIndex, typeof(SpikeTrapSpawnerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSpikeTrapSpawner(SpikeTrapSpawner newValue) {
        var componentIndex = 123;
        var component = (SpikeTrapSpawnerComponent)CreateComponent(componentIndex, typeof(SpikeTrapSpawnerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSpikeTrapSpawner() {
        RemoveComponent(123);
    }
    /// <summary>
    /// Slot 125 is the widest component here, with 26 stat fields plus an ElementalType. The
    /// accessor returns the live object, so editing a stat through it skips the replace event.
    /// </summary>
    public StatsComponent stats { get { return (StatsComponent)GetComponent(125); } }
    public bool hasStats { get { return HasComponent(125); } }
    /// <summary>
    /// Twenty-seven arguments, most of them IntStat, so a misplaced argument still compiles.
    /// moveSpeed and rollDistance are FloatStat and elementalType comes last. Every field is
    /// assigned, so no pooled value remains.
    /// </summary>
    public void AddStats(IntStat newHealth, IntStat newMana, IntStat newAttack, IntStat newMagic, IntStat newDefence, IntStat newShielding, FloatStat newMoveSpeed, FloatStat newRollDistance, IntStat newAttackSpeed, IntStat newIncreasedAttackSpeed, IntStat newFireElementResistance, IntStat newIceElementResistance, IntStat newLightningElementResistance, IntStat newArcaneElementResistance, IntStat newPhysicalElementResistance, IntStat newRoyalElementResistance, IntStat newFireElementBuff, IntStat newIceElementBuff, IntStat newLightningElementBuff, IntStat newArcaneElementBuff, IntStat newPhysicalElementBuff, IntStat newRoyalElementBuff, IntStat newAttackBuff, IntStat newMagicBuff, IntStat newDefenceBuff, IntStat newHealthBuff, ElementalType newElementalType) {
        var componentIndex = 125;
        var component = (StatsComponent)CreateComponent(componentIndex, typeof(StatsComponent));
        component.health = newHealth;
        component.mana = newMana;
        component.attack = newAttack;
        component.magic = newMagic;
        component.defence = newDefence;
        component.shielding = newShielding;
        component.moveSpeed = newMoveSpeed;
        component.rollDistance = newRollDistance;
        component.attackSpeed = newAttackSpeed;
        component.increasedAttackSpeed = newIncreasedAttackSpeed;
        component.fireElementResistance = newFireElementResistance;
        component.iceElementResistance = newIceElementResistance;
        component.lightningElementResistance = newLightningElementResistance;
        component.arcaneElementResistance = newArcaneElementResistance;
        component.physicalElementResistance = newPhysicalElementResistance;
        component.royalElementResistance = newRoyalElementResistance;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalElementBuff = newPhysicalElementBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.attackBuff = newAttackBuff;
        component.magicBuff = newMagicBuff;
        component.defenceBuff = newDefenceBuff;
        component.healthBuff = newHealthBuff;
        component.elementalType = newElementalType;
        AddComponent(componentIndex, component);
    }
    /// <summary>
    /// Changing one stat through ReplaceStats requires passing all 26 other values, normally copied
    /// out of stats first. The replaced component goes back to slot 125's pool.
    /// </summary>
    public void ReplaceStats(IntStat newHealth, IntStat newMana, IntStat newAttack, IntStat newMagic, IntStat newDefence, IntStat newShielding, FloatStat newMoveSpeed, FloatStat newRollDistance, IntStat newAttackSpeed, IntStat newIncreasedAttackSpeed, IntStat newFireElementResistance, IntStat newIceElementResistance, IntStat newLightningElementResistance, IntStat newArcaneElementResistance, IntStat newPhysicalElementResistance, IntStat newRoyalElementResistance, IntStat newFireElementBuff, IntStat newIceElementBuff, IntStat newLightningElementBuff, IntStat newArcaneElementBuff, IntStat newPhysicalElementBuff, IntStat newRoyalElementBuff, IntStat newAttackBuff, IntStat newMagicBuff, IntStat newDefenceBuff, IntStat newHealthBuff, ElementalType newElementalType) {
        var componentIndex = 125;
        var component = (StatsComponent)CreateComponent(componentIndex, typeof(StatsComponent));
        component.health = newHealth;
        component.mana = newMana;
        component.attack = newAttack;
        component.magic = newMagic;
        component.defence = newDefence;
        component.shielding = newShielding;
        component.moveSpeed = newMoveSpeed;
        component.rollDistance = newRollDistance;
        component.attackSpeed = newAttackSpeed;
        component.increasedAttackSpeed = newIncreasedAttackSpeed;
        component.fireElementResistance = newFireElementResistance;
        component.iceElementResistance = newIceElementResistance;
        component.lightningElementResistance = newLightningElementResistance;
        component.arcaneElementResistance = newArcaneElementResistance;
        component.physicalElementResistance = newPhysicalElementResistance;
        component.royalElementResistance = newRoyalElementResistance;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalElementBuff = newPhysicalElementBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.attackBuff = newAttackBuff;
        component.magicBuff = newMagicBuff;
        component.defenceBuff = newDefenceBuff;
        component.healthBuff = newHealthBuff;
        component.elementalType = newElementalType;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveStats() {
        RemoveComponent(125);
    }
    public SwapPlayerCommandComponent swapPlayerCommand { get { return (SwapPlayerCommandComponent)GetComponent(126); } }
    public bool hasSwapPlayerCommand { get { return HasComponent(126); } }
    /// <summary>
    /// Slot 126 holds only a lifetime float. The command names no target player.
    /// </summary>
    public void AddSwapPlayerCommand(float newLifetime) {
        var componentIndex = 126;
        var component = (SwapPlayerCommandComponent)CreateComponent(componentIndex, typeof(SwapPlayerCommandComponent));
        component.lifetime = newLifetime;
        AddComponent(componentIndex, component);
    }
    public void ReplaceSwapPlayerCommand(float newLifetime) {
        var componentIndex = 126;
        var component = (SwapPlayerCommandComponent)CreateComponent(componentIndex, typeof(SwapPlayerCommandComponent));
        component.lifetime = newLifetime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveSwapPlayerCommand() {
        RemoveComponent(126);
    }
    public TeleportCommandComponent teleportCommand { get { return (TeleportCommandComponent)GetComponent(127); } }
    public bool hasTeleportCommand { get { return HasComponent(127); } }
    /// <summary>
    /// The Vector3 is copied into slot 127. Nothing here changes Position (85) when a teleport is
    /// requested.
    /// </summary>
    public void AddTeleportCommand(UnityEngine.Vector3 newPosition) {
        var componentIndex = 127;
        var component = (TeleportCommandComponent)CreateComponent(componentIndex, typeof(TeleportCommandComponent));
        component.position = newPosition;
        AddComponent(componentIndex, component);
    }
    public void ReplaceTeleportCommand(UnityEngine.Vector3 newPosition) {
        var componentIndex = 127;
        var component = (TeleportCommandComponent)CreateComponent(componentIndex, typeof(TeleportCommandComponent));
        component.position = newPosition;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveTeleportCommand() {
        RemoveComponent(127);
    }
    public TimedDestroyComponent timedDestroy { get { return (TimedDestroyComponent)GetComponent(128); } }
    public bool hasTimedDestroy { get { return HasComponent(128); } }
    /// <summary>
    /// remainingTime is not decremented here, and isDestroyed (37) is not set when it reaches zero.
    /// </summary>
    public void AddTimedDestroy(float newRemainingTime) {
        var componentIndex = 128;
        var component = (TimedDestroyComponent)CreateComponent(componentIndex, typeof(TimedDestroyComponent));
        component.remainingTime = newRemainingTime;
        AddComponent(componentIndex, component);
    }
    public void ReplaceTimedDestroy(float newRemainingTime) {
        var componentIndex = 128;
        var component = (TimedDestroyComponent)CreateComponent(componentIndex, typeof(TimedDestroyComponent));
        component.remainingTime = newRemainingTime;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveTimedDestroy() {
        RemoveComponent(128);
    }
    public TimerComponent timer { get { return (TimerComponent)GetComponent(130); } }
    public bool hasTimer { get { return HasComponent(130); } }
    /// <summary>
    /// Both remainingTime and the update bool are set on every call. Example: AddTimer(3f, false)
    /// stores 3 and false exactly, and nothing here counts the time down.
    /// </summary>
    public void AddTimer(float newRemainingTime, bool newUpdate) {
        var componentIndex = 130;
        var component = (TimerComponent)CreateComponent(componentIndex, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        AddComponent(componentIndex, component);
    }
    public void ReplaceTimer(float newRemainingTime, bool newUpdate) {
        var componentIndex = 130;
        var component = (TimerComponent)CreateComponent(componentIndex, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveTimer() {
        RemoveComponent(130);
    }
    public TriggerComponent trigger { get { return (TriggerComponent)GetComponent(133); } }
    public bool hasTrigger { get { return HasComponent(133); } }
    /// <summary>
    /// Slot 133 stores one GameTrigger reference. Remove detaches it without affecting the trigger
    /// object.
    /// </summary>
    public void AddTrigger(GameTrigger newValue) {
        var componentIndex = 133;
        var component = (TriggerComponent)CreateComponent(componentIndex, typeof(TriggerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceTrigger(GameTrigger newValue) {
        var componentIndex = 133;
        var component = (TriggerComponent)CreateComponent(componentIndex, typeof(TriggerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveTrigger() {
        RemoveComponent(133);
    }
    public UnitComponent unit { get { return (UnitComponent)GetComponent(134); } }
    public bool hasUnit { get { return HasComponent(134); } }
    /// <summary>
    /// Slot 134 holds the UnitData reference in its data field. Replacing it does not rebuild Stats
    /// (125) or UnitLevel (136).
    /// </summary>
    public void AddUnit(CatQuest.Data.UnitData newData) {
        var componentIndex = 134;
        var component = (UnitComponent)CreateComponent(componentIndex, typeof(UnitComponent));
        component.data = newData;
        AddComponent(componentIndex, component);
    }
    public void ReplaceUnit(CatQuest.Data.UnitData newData) {
        var componentIndex = 134;
        var component = (UnitComponent)CreateComponent(componentIndex, typeof(UnitComponent));
        component.data = newData;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveUnit() {
        RemoveComponent(134);
    }
    public UnitFlagsComponent unitFlags { get { return (UnitFlagsComponent)GetComponent(135); } }
    public bool hasUnitFlags { get { return HasComponent(135); } }
    /// <summary>
    /// UnitFlags (135) is the stored flag value, while SetUnitFlags (111) is another slot carrying
    /// flags plus a target. Writing one does not update the other.
    /// </summary>
    public void AddUnitFlags(UnitFlags newValue) {
        var componentIndex = 135;
        var component = (UnitFlagsComponent)CreateComponent(componentIndex, typeof(UnitFlagsComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceUnitFlags(UnitFlags newValue) {
        var componentIndex = 135;
        var component = (UnitFlagsComponent)CreateComponent(componentIndex, typeof(UnitFlagsComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveUnitFlags() {
        RemoveComponent(135);
    }
    public UnitLevelComponent unitLevel { get { return (UnitLevelComponent)GetComponent(136); } }
    public bool hasUnitLevel { get { return HasComponent(136); } }
    /// <summary>
    /// The level in slot 136 is an unbounded int. It is unrelated to the level field inside
    /// SpawnCommand (113) unless callers copy it across.
    /// </summary>
    public void AddUnitLevel(int newValue) {
        var componentIndex = 136;
        var component = (UnitLevelComponent)CreateComponent(componentIndex, typeof(UnitLevelComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceUnitLevel(int newValue) {
        var componentIndex = 136;
        var component = (UnitLevelComponent)CreateComponent(componentIndex, typeof(UnitLevelComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveUnitLevel() {
        RemoveComponent(136);
    }
    public UnitSizeComponent unitSize { get { return (UnitSizeComponent)GetComponent(137); } }
    public bool hasUnitSize { get { return HasComponent(137); } }
    /// <summary>
    /// A single float in slot 137, stored as given, including zero.
    /// </summary>
    public void AddUnitSize(float newValue) {
        var componentIndex = 137;
        var component = (UnitSizeComponent)CreateComponent(componentIndex, typeof(UnitSizeComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceUnitSize(float newValue) {
        var componentIndex = 137;
        var component = (UnitSizeComponent)CreateComponent(componentIndex, typeof(UnitSizeComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveUnitSize() {
        RemoveComponent(137);
    }
    public UnitTypeFilterComponent unitTypeFilter { get { return (UnitTypeFilterComponent)GetComponent(138); } }
    public bool hasUnitTypeFilter { get { return HasComponent(138); } }
    /// <summary>
    /// Slot 138 holds one UnitTypes value. Replace overwrites it rather than merging it with the
    /// previous filter.
    /// </summary>
    public void AddUnitTypeFilter(UnitTypes newValue) {
        var componentIndex = 138;
        var component = (UnitTypeFilterComponent)CreateComponent(componentIndex, typeof(UnitTypeFilterComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceUnitTypeFilter(UnitTypes newValue) {
        var componentIndex = 138;
        var component = (UnitTypeFilterComponent)CreateComponent(componentIndex, typeof(UnitTypeFilterComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveUnitTypeFilter() {
        RemoveComponent(138);
    }
    public UnitViewControllerComponent unitViewController { get { return (UnitViewControllerComponent)GetComponent(139); } }
    public bool hasUnitViewController { get { return HasComponent(139); } }
    /// <summary>
    /// Slot 139 references a UnitViewController. Removing the component detaches it and does not
    /// destroy the controller.
    /// </summary>
    public void AddUnitViewController(UnitViewController newValue) {
        var componentIndex = 139;
        var component = (UnitViewControllerComponent)CreateComponent(componentIndex, typeof(UnitViewControllerComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceUnitViewController(UnitViewController newValue) {
        var componentIndex = 139;
        var component = (UnitViewControllerComponent)CreateComponent(componentIndex, typeof(UnitViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveUnitViewController() {
        RemoveComponent(139);
    }
    public VFXComponent vFX { get { return (VFXComponent)GetComponent(140); } }
    public bool hasVFX { get { return HasComponent(140); } }
    /// <summary>
    /// Slot 140 pairs a VFXData with its VFX view. Both are set together, so replacing only the
    /// view still requires passing the data again.
    /// </summary>
    public void AddVFX(CatQuest.Data.VFXData newData, VFX newView) {
        var componentIndex = 140;
        var component = (VFXComponent)CreateComponent(componentIndex, typeof(VFXComponent));
        component.data = newData;
        component.view = newView;
        AddComponent(componentIndex, component);
    }
    public void ReplaceVFX(CatQuest.Data.VFXData newData, VFX newView) {
        var componentIndex = 140;
        var component = (VFXComponent)CreateComponent(componentIndex, typeof(VFXComponent));
        component.data = newData;
        component.view = newView;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveVFX() {
        RemoveComponent(140);
    }
    public ViewComponent view { get { return (ViewComponent)GetComponent(141); } }
    public bool hasView { get { return HasComponent(141); } }
    /// <summary>
    /// gameObject and transform are passed separately. Nothing here checks that the transform
    /// belongs to that gameObject, so callers must keep them matched.
    /// </summary>
    public void AddView(UnityEngine.GameObject newGameObject, UnityEngine.Transform newTransform) {
        var componentIndex = 141;
        var component = (ViewComponent)CreateComponent(componentIndex, typeof(ViewComponent));
        component.gameObject = newGameObject;
        component.transform = newTransform;
        AddComponent(componentIndex, component);
    }
    public void ReplaceView(UnityEngine.GameObject newGameObject, UnityEngine.Transform newTransform) {
        var componentIndex = 141;
        var component = (ViewComponent)CreateComponent(componentIndex, typeof(ViewComponent));
        component.gameObject = newGameObject;
        component.transform = newTransform;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveView() {
        RemoveComponent(141);
    }
    public WaterWalkingStatModComponent waterWalkingStatMod { get { return (WaterWalkingStatModComponent)GetComponent(142); } }
    public bool hasWaterWalkingStatMod { get { return HasComponent(142); } }
    /// <summary>
    /// Slot 142 holds one StatModifier. Adding it does not modify Stats (125) here.
    /// </summary>
    public void AddWaterWalkingStatMod(StatModifier newValue) {
        var componentIndex = 142;
        var component = (WaterWalkingStatModComponent)CreateComponent(componentIndex, typeof(WaterWalkingStatModComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceWaterWalkingStatMod(StatModifier newValue) {
        var componentIndex = 142;
        var component = (WaterWalkingStatModComponent)CreateComponent(componentIndex, typeof(WaterWalkingStatModComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveWaterWalkingStatMod() {
        RemoveComponent(142);
    }
    public WeaponComponent weapon { get { return (WeaponComponent)GetComponent(143); } }
    public bool hasWeapon { get { return HasComponent(143); } }
    /// <summary>
    /// Slot 143 holds the equipped WeaponItemData. Replacing the weapon does not update AttackRange
    /// (10) or Stats (125).
    /// </summary>
    public void AddWeapon(CatQuest.Data.WeaponItemData newValue) {
        var componentIndex = 143;
        var component = (WeaponComponent)CreateComponent(componentIndex, typeof(WeaponComponent));
        component.value = newValue;
        AddComponent(componentIndex, component);
    }
    public void ReplaceWeapon(CatQuest.Data.WeaponItemData newValue) {
        var componentIndex = 143;
        var component = (WeaponComponent)CreateComponent(componentIndex, typeof(WeaponComponent));
        component.value = newValue;
        ReplaceComponent(componentIndex, component);
    }
    public void RemoveWeapon() {
        RemoveComponent(143);
    }
}

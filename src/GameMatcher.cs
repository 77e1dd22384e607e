/// <summary>
/// Matchers of the Game context. Each single-component matcher is built on first read and cached.
/// </summary>
public sealed class GameMatcher {

    /// <summary>
    /// Builds an all-of matcher straight from component indices such as
    /// GameComponentsLookup.Health. Unlike the cached single-component properties below, it does
    /// not assign componentNames, and every call makes a new matcher.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of the given matchers into one all-of matcher. Entitas expects each
    /// argument to carry a single index, so pass the single-component properties below. For
    /// example, AllOf(Position, Health) matches only entities that have both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of counterpart of the index overload: an entity matches if it holds at least one listed
    /// component. With indices {Hit, Knockback}, an entity that has only Knockback still matches.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Builds an any-of matcher from other matchers' indices, again one index per argument.
    /// AnyOf(Spawned, Despawned) matches entities holding either component, or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Backing store for Active. It is null until the getter first runs and then keeps the same
    /// instance for the rest of the process, because nothing in this class resets it.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherActive;

    /// <summary>
    /// Matches every entity that has the Active component, whatever other components it holds.
    /// Repeated reads return one shared object, so callers do not build a new matcher each time.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Active {
        get {
            // A null field means the matcher has not been built yet. After the first assignment
            // this branch is skipped on every later read.
            if (_matcherActive == null) {
                // AllOf returns the IAllOfMatcher interface. The cast to the concrete Matcher type
                // is needed because componentNames is set on that class, not on the interface.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Active);
                // Names are attached so that the matcher's text output and Entitas error messages
                // can show component names instead of bare indices.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The field is assigned only after the names are set, so a later read never gets a
                // matcher without them.
                _matcherActive = matcher;
            }

            return _matcherActive;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherActiveForQuest;

    /// <summary>
    /// Matches entities holding ActiveForQuest. This is a separate index from Active, so an entity
    /// with only Active is not matched here, and the reverse also holds.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ActiveForQuest {
        get {
            if (_matcherActiveForQuest == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ActiveForQuest);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherActiveForQuest = matcher;
            }

            return _matcherActiveForQuest;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAIBehavior;

    /// <summary>
    /// Matches any entity that has the AIBehavior component. Use AllOf(AIBehavior, AIState) when
    /// both components must be present on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIBehavior {
        get {
            if (_matcherAIBehavior == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIBehavior);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIBehavior = matcher;
            }

            return _matcherAIBehavior;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAIPlayer;

    /// <summary>
    /// Tests only the AIPlayer index, so entities that also carry PlayerControlled or PlayerId
    /// still match. Excluding them takes a NoneOf on a combined matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIPlayer {
        get {
            if (_matcherAIPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIPlayer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIPlayer = matcher;
            }

            return _matcherAIPlayer;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAirshipCommand;

    /// <summary>
    /// Matches entities with AirshipCommand. Its index is read from GameComponentsLookup on first
    /// access, so it follows that table's numbering.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AirshipCommand {
        get {
            if (_matcherAirshipCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AirshipCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAirshipCommand = matcher;
            }

            return _matcherAirshipCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAIState;

    /// <summary>
    /// Selects entities that have AIState. CompanionAIState has a different index and is not
    /// covered by this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIState {
        get {
            if (_matcherAIState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIState = matcher;
            }

            return _matcherAIState;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAttackAnimationTime;

    /// <summary>
    /// Matches entities carrying AttackAnimationTime, but not those that carry only
    /// AttackAnimationTimeListener, which has its own index and matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackAnimationTime {
        get {
            if (_matcherAttackAnimationTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackAnimationTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackAnimationTime = matcher;
            }

            return _matcherAttackAnimationTime;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAttackAnimationTimeListener;

    /// <summary>
    /// Matches entities holding AttackAnimationTimeListener. A match says nothing about whether the
    /// entity also holds AttackAnimationTime.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackAnimationTimeListener {
        get {
            if (_matcherAttackAnimationTimeListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackAnimationTimeListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackAnimationTimeListener = matcher;
            }

            return _matcherAttackAnimationTimeListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAttackCommand;

    /// <summary>
    /// Matches entities with AttackCommand, regardless of any other components they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackCommand {
        get {
            if (_matcherAttackCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackCommand = matcher;
            }

            return _matcherAttackCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAttacking;

    /// <summary>
    /// Selects entities that have Attacking. Its index differs from AttackCommand, so neither
    /// matcher finds entities that carry only the other component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Attacking {
        get {
            if (_matcherAttacking == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Attacking);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttacking = matcher;
            }

            return _matcherAttacking;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAttackRange;

    /// <summary>
    /// Matches entities with AttackRange. ChargeRange is a separate index, so AnyOf(AttackRange,
    /// ChargeRange) is needed to catch entities with either one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackRange {
        get {
            if (_matcherAttackRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackRange);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackRange = matcher;
            }

            return _matcherAttackRange;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherAttackTell;

    /// <summary>
    /// Single-index all-of matcher for AttackTell. An entity matches as soon as that one component
    /// is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackTell {
        get {
            if (_matcherAttackTell == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackTell);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackTell = matcher;
            }

            return _matcherAttackTell;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherBehaviorTreeController;

    /// <summary>
    /// Matches entities holding BehaviorTreeController. Entities that carry only the listener
    /// variant are matched by BehaviorTreeControllerListener instead.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BehaviorTreeController {
        get {
            if (_matcherBehaviorTreeController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BehaviorTreeController);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBehaviorTreeController = matcher;
            }

            return _matcherBehaviorTreeController;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherBehaviorTreeControllerListener;

    /// <summary>
    /// Matches entities that have BehaviorTreeControllerListener. Combine it with
    /// BehaviorTreeController through AllOf when both must be present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BehaviorTreeControllerListener {
        get {
            if (_matcherBehaviorTreeControllerListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BehaviorTreeControllerListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBehaviorTreeControllerListener = matcher;
            }

            return _matcherBehaviorTreeControllerListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCameraFollowTarget;

    /// <summary>
    /// Matches entities with CameraFollowTarget. FollowTarget is a distinct index, and this matcher
    /// does not cover it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CameraFollowTarget {
        get {
            if (_matcherCameraFollowTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraFollowTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCameraFollowTarget = matcher;
            }

            return _matcherCameraFollowTarget;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCatnapCommand;

    /// <summary>
    /// Matches entities that hold CatnapCommand, whatever else they carry.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CatnapCommand {
        get {
            if (_matcherCatnapCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CatnapCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCatnapCommand = matcher;
            }

            return _matcherCatnapCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCharge;

    /// <summary>
    /// Selects entities with the Charge component. An entity with only ChargeRange does not match
    /// here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Charge {
        get {
            if (_matcherCharge == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Charge);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCharge = matcher;
            }

            return _matcherCharge;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherChargeRange;

    /// <summary>
    /// Matches entities carrying ChargeRange. AllOf(Charge, ChargeRange) narrows the result to
    /// entities that have both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ChargeRange {
        get {
            if (_matcherChargeRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ChargeRange);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChargeRange = matcher;
            }

            return _matcherChargeRange;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCleanup;

    /// <summary>
    /// Matches entities holding Cleanup. Like the other properties, the first read creates the
    /// instance and every later read returns that same instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Cleanup {
        get {
            if (_matcherCleanup == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Cleanup);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCleanup = matcher;
            }

            return _matcherCleanup;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCollectibleAmount;

    /// <summary>
    /// Matches entities with CollectibleAmount. The Collectible components each have their own
    /// index, so this matcher ignores CollectibleGold and CollectibleExp.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleAmount {
        get {
            if (_matcherCollectibleAmount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleAmount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleAmount = matcher;
            }

            return _matcherCollectibleAmount;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCollectibleExp;

    /// <summary>
    /// Selects entities carrying CollectibleExp. AnyOf(CollectibleExp, CollectibleGold) would match
    /// entities holding either of the two.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleExp {
        get {
            if (_matcherCollectibleExp == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleExp);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleExp = matcher;
            }

            return _matcherCollectibleExp;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCollectibleGold;

    /// <summary>
    /// Matches entities with CollectibleGold, regardless of whether CollectibleObject is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleGold {
        get {
            if (_matcherCollectibleGold == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleGold);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleGold = matcher;
            }

            return _matcherCollectibleGold;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCollectibleObject;

    /// <summary>
    /// Matches entities holding CollectibleObject. For example, an entity with CollectibleObject
    /// and CollectibleTaken matches, while one with only CollectibleTaken does not.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleObject {
        get {
            if (_matcherCollectibleObject == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleObject);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleObject = matcher;
            }

            return _matcherCollectibleObject;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCollectibleSpawnWithAnimation;

    /// <summary>
    /// Matches entities that have CollectibleSpawnWithAnimation. This is independent of Spawned and
    /// SpawnCommand, which use other indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleSpawnWithAnimation {
        get {
            if (_matcherCollectibleSpawnWithAnimation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleSpawnWithAnimation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleSpawnWithAnimation = matcher;
            }

            return _matcherCollectibleSpawnWithAnimation;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCollectibleTaken;

    /// <summary>
    /// Selects entities with CollectibleTaken, whatever other Collectible components they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleTaken {
        get {
            if (_matcherCollectibleTaken == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleTaken);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleTaken = matcher;
            }

            return _matcherCollectibleTaken;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherCompanionAIState;

    /// <summary>
    /// Matches entities holding CompanionAIState. An entity that carries only AIState falls outside
    /// this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CompanionAIState {
        get {
            if (_matcherCompanionAIState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CompanionAIState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCompanionAIState = matcher;
            }

            return _matcherCompanionAIState;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherController;

    /// <summary>
    /// Matches entities with the Controller component. This index is separate from
    /// BehaviorTreeController and ProjectileViewController.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Controller {
        get {
            if (_matcherController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Controller);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherController = matcher;
            }

            return _matcherController;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDamageTaken;

    /// <summary>
    /// Matches entities that hold DamageTaken. Entities with only DamageTakenListener are matched
    /// by the next property instead.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DamageTaken {
        get {
            if (_matcherDamageTaken == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageTaken);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageTaken = matcher;
            }

            return _matcherDamageTaken;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDamageTakenListener;

    /// <summary>
    /// Matches entities carrying DamageTakenListener, whether or not DamageTaken is also present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DamageTakenListener {
        get {
            if (_matcherDamageTakenListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageTakenListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageTakenListener = matcher;
            }

            return _matcherDamageTakenListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDamageTrigger;

    /// <summary>
    /// Selects entities with DamageTrigger. Trigger is a different index and does not satisfy this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DamageTrigger {
        get {
            if (_matcherDamageTrigger == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageTrigger);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageTrigger = matcher;
            }

            return _matcherDamageTrigger;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDashAttack;

    /// <summary>
    /// Matches entities holding DashAttack, regardless of AttackCommand or Attacking.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DashAttack {
        get {
            if (_matcherDashAttack == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DashAttack);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDashAttack = matcher;
            }

            return _matcherDashAttack;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDefence;

    /// <summary>
    /// Matches entities that have Defence. DefenceListener and DefenceRegen are separate indices
    /// with their own matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Defence {
        get {
            if (_matcherDefence == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Defence);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDefence = matcher;
            }

            return _matcherDefence;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDefenceListener;

    /// <summary>
    /// Matches entities carrying DefenceListener. It does not require Defence itself to be present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DefenceListener {
        get {
            if (_matcherDefenceListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DefenceListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDefenceListener = matcher;
            }

            return _matcherDefenceListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDefenceRegen;

    /// <summary>
    /// Selects entities with DefenceRegen. Use AllOf(Defence, DefenceRegen) when only entities
    /// holding both are wanted.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DefenceRegen {
        get {
            if (_matcherDefenceRegen == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DefenceRegen);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDefenceRegen = matcher;
            }

            return _matcherDefenceRegen;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDespawnCommand;

    /// <summary>
    /// Matches entities holding DespawnCommand. Despawned is a different component, so this matcher
    /// does not find entities that carry only Despawned.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DespawnCommand {
        get {
            if (_matcherDespawnCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DespawnCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawnCommand = matcher;
            }

            return _matcherDespawnCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDespawned;

    /// <summary>
    /// Matches entities that have Despawned, whatever other components they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Despawned {
        get {
            if (_matcherDespawned == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Despawned);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawned = matcher;
            }

            return _matcherDespawned;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDespawnedListener;

    /// <summary>
    /// Matches entities with DespawnedListener, independent of whether Despawned is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DespawnedListener {
        get {
            if (_matcherDespawnedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DespawnedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawnedListener = matcher;
            }

            return _matcherDespawnedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherDestroyed;

    /// <summary>
    /// Selects entities carrying Destroyed. GameDestroyedListener has its own index and matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Destroyed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherElementalHit;

    /// <summary>
    /// Matches entities holding ElementalHit. Hit is a separate index and is not implied by this
    /// one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ElementalHit {
        get {
            if (_matcherElementalHit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ElementalHit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherElementalHit = matcher;
            }

            return _matcherElementalHit;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherEnemyHPBar;

    /// <summary>
    /// Matches entities with EnemyHPBar, regardless of the Monster or Health components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EnemyHPBar {
        get {
            if (_matcherEnemyHPBar == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EnemyHPBar);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemyHPBar = matcher;
            }

            return _matcherEnemyHPBar;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherEquippedSpell;

    /// <summary>
    /// Matches entities that have EquippedSpell. LastSpellUsed is a different index and is not
    /// covered here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquippedSpell {
        get {
            if (_matcherEquippedSpell == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquippedSpell);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquippedSpell = matcher;
            }

            return _matcherEquippedSpell;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherFacing;

    /// <summary>
    /// Selects entities with the Facing component. FacingRight is tested separately below.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Facing {
        get {
            if (_matcherFacing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Facing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFacing = matcher;
            }

            return _matcherFacing;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherFacingRight;

    /// <summary>
    /// Matches entities holding FacingRight. For example, an entity that has FacingRight but not
    /// Facing still matches.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FacingRight {
        get {
            if (_matcherFacingRight == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FacingRight);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFacingRight = matcher;
            }

            return _matcherFacingRight;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherFollowTarget;

    /// <summary>
    /// Matches entities carrying FollowTarget. An entity with only CameraFollowTarget does not
    /// match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FollowTarget {
        get {
            if (_matcherFollowTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FollowTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFollowTarget = matcher;
            }

            return _matcherFollowTarget;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherGameActiveListener;

    /// <summary>
    /// Matches entities holding GameActiveListener. It is independent of the Active index used by
    /// the Active matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameActiveListener {
        get {
            if (_matcherGameActiveListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameActiveListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameActiveListener = matcher;
            }

            return _matcherGameActiveListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherGameDestroyedListener;

    /// <summary>
    /// Matches entities with GameDestroyedListener, whether or not Destroyed is also present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameDestroyedListener {
        get {
            if (_matcherGameDestroyedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameDestroyedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameDestroyedListener = matcher;
            }

            return _matcherGameDestroyedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherGridElement;

    /// <summary>
    /// Selects entities that have GridElement. MovingGridElement is a separate index, so
    /// AllOf(GridElement, MovingGridElement) needs both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GridElement {
        get {
            if (_matcherGridElement == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GridElement);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGridElement = matcher;
            }

            return _matcherGridElement;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherGridState;

    /// <summary>
    /// Matches entities carrying GridState, whatever else they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GridState {
        get {
            if (_matcherGridState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GridState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGridState = matcher;
            }

            return _matcherGridState;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherHealAmount;

    /// <summary>
    /// Matches entities with HealAmount. This does not require Health on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealAmount {
        get {
            if (_matcherHealAmount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealAmount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealAmount = matcher;
            }

            return _matcherHealAmount;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherHealth;

    /// <summary>
    /// Matches entities holding Health. An entity with Health and Position matches, while one with
    /// only HealthListener does not.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Health {
        get {
            if (_matcherHealth == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Health);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealth = matcher;
            }

            return _matcherHealth;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherHealthListener;

    /// <summary>
    /// Matches entities that have HealthListener. Pair it with Health through AllOf when both must
    /// be present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealthListener {
        get {
            if (_matcherHealthListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealthListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealthListener = matcher;
            }

            return _matcherHealthListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherHideMonsterTracker;

    /// <summary>
    /// Selects entities carrying HideMonsterTracker, regardless of Monster.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HideMonsterTracker {
        get {
            if (_matcherHideMonsterTracker == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HideMonsterTracker);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHideMonsterTracker = matcher;
            }

            return _matcherHideMonsterTracker;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherHit;

    /// <summary>
    /// Matches entities with the Hit component. ElementalHit and HitStop are separate indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Hit {
        get {
            if (_matcherHit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Hit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHit = matcher;
            }

            return _matcherHit;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherHitStop;

    /// <summary>
    /// Matches entities holding HitStop, whether or not Hit is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HitStop {
        get {
            if (_matcherHitStop == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitStop);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitStop = matcher;
            }

            return _matcherHitStop;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherInCombatMode;

    /// <summary>
    /// Matches entities with InCombatMode. The two listener components that follow have their own
    /// indices and are not implied.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCombatMode {
        get {
            if (_matcherInCombatMode == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatMode);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCombatMode = matcher;
            }

            return _matcherInCombatMode;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherInCombatModeListener;

    /// <summary>
    /// Selects entities carrying InCombatModeListener, whatever their InCombatMode status.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCombatModeListener {
        get {
            if (_matcherInCombatModeListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatModeListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCombatModeListener = matcher;
            }

            return _matcherInCombatModeListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherInCombatModeRemovedListener;

    /// <summary>
    /// Matches entities that hold InCombatModeRemovedListener. This is a third index, distinct from
    /// both InCombatMode and InCombatModeListener.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCombatModeRemovedListener {
        get {
            if (_matcherInCombatModeRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatModeRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCombatModeRemovedListener = matcher;
            }

            return _matcherInCombatModeRemovedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherInteractCommand;

    /// <summary>
    /// Matches entities with InteractCommand, regardless of other components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractCommand {
        get {
            if (_matcherInteractCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractCommand = matcher;
            }

            return _matcherInteractCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherKilled;

    /// <summary>
    /// Matches entities holding Killed. Entities with only KilledListener are handled by the next
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Killed {
        get {
            if (_matcherKilled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Killed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKilled = matcher;
            }

            return _matcherKilled;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherKilledListener;

    /// <summary>
    /// Matches entities carrying KilledListener, independent of whether Killed is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> KilledListener {
        get {
            if (_matcherKilledListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.KilledListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKilledListener = matcher;
            }

            return _matcherKilledListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherKnockback;

    /// <summary>
    /// Selects entities with Knockback. AnyOf(Hit, Knockback) would widen the selection to entities
    /// with either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Knockback {
        get {
            if (_matcherKnockback == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Knockback);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKnockback = matcher;
            }

            return _matcherKnockback;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherLastSpellUsed;

    /// <summary>
    /// Matches entities that hold LastSpellUsed. An entity with only EquippedSpell does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LastSpellUsed {
        get {
            if (_matcherLastSpellUsed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LastSpellUsed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLastSpellUsed = matcher;
            }

            return _matcherLastSpellUsed;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherLastSpellUsedListener;

    /// <summary>
    /// Matches entities with LastSpellUsedListener, whether or not LastSpellUsed is also present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LastSpellUsedListener {
        get {
            if (_matcherLastSpellUsedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LastSpellUsedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLastSpellUsedListener = matcher;
            }

            return _matcherLastSpellUsedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherManaAmount;

    /// <summary>
    /// Matches entities carrying ManaAmount. Mana is a different index, so this matcher does not
    /// find entities that hold only Mana.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ManaAmount {
        get {
            if (_matcherManaAmount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ManaAmount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherManaAmount = matcher;
            }

            return _matcherManaAmount;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMana;

    /// <summary>
    /// Matches entities holding Mana. Use AllOf(Mana, ManaListener) to require both components on
    /// one entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Mana {
        get {
            if (_matcherMana == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Mana);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMana = matcher;
            }

            return _matcherMana;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherManaListener;

    /// <summary>
    /// Selects entities with ManaListener, regardless of Mana or ManaAmount.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ManaListener {
        get {
            if (_matcherManaListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ManaListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherManaListener = matcher;
            }

            return _matcherManaListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMonster;

    /// <summary>
    /// Matches entities that have Monster. MonsterType is tested separately, so an entity with only
    /// MonsterType does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Monster {
        get {
            if (_matcherMonster == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Monster);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonster = matcher;
            }

            return _matcherMonster;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMonsterType;

    /// <summary>
    /// Matches entities with MonsterType, whether or not Monster is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterType {
        get {
            if (_matcherMonsterType == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterType);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterType = matcher;
            }

            return _matcherMonsterType;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMovable;

    /// <summary>
    /// Matches entities holding Movable. It does not check Moving or any of the move speed
    /// components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Movable {
        get {
            if (_matcherMovable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Movable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMovable = matcher;
            }

            return _matcherMovable;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMoveAcceleration;

    /// <summary>
    /// Matches entities carrying MoveAcceleration, whatever else they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveAcceleration {
        get {
            if (_matcherMoveAcceleration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveAcceleration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveAcceleration = matcher;
            }

            return _matcherMoveAcceleration;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMoveDirection;

    /// <summary>
    /// Selects entities with MoveDirection. AllOf(MoveDirection, MoveSpeed) requires both
    /// components on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveDirection {
        get {
            if (_matcherMoveDirection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveDirection);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveDirection = matcher;
            }

            return _matcherMoveDirection;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMoveSpeed;

    /// <summary>
    /// Matches entities holding MoveSpeed. MoveSpeedMultiplier is a separate index and is not
    /// implied.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveSpeed {
        get {
            if (_matcherMoveSpeed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveSpeed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveSpeed = matcher;
            }

            return _matcherMoveSpeed;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMoveSpeedMultiplier;

    /// <summary>
    /// Matches entities with MoveSpeedMultiplier, regardless of MoveSpeed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveSpeedMultiplier {
        get {
            if (_matcherMoveSpeedMultiplier == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveSpeedMultiplier);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveSpeedMultiplier = matcher;
            }

            return _matcherMoveSpeedMultiplier;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMoving;

    /// <summary>
    /// Matches entities that have Moving. Movable and MovingTime have their own indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Moving {
        get {
            if (_matcherMoving == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Moving);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoving = matcher;
            }

            return _matcherMoving;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMovingGridElement;

    /// <summary>
    /// Selects entities carrying MovingGridElement, whether or not GridElement is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MovingGridElement {
        get {
            if (_matcherMovingGridElement == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MovingGridElement);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMovingGridElement = matcher;
            }

            return _matcherMovingGridElement;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherMovingTime;

    /// <summary>
    /// Matches entities holding MovingTime, independent of Moving.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MovingTime {
        get {
            if (_matcherMovingTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MovingTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMovingTime = matcher;
            }

            return _matcherMovingTime;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherNPC;

    /// <summary>
    /// Matches entities with the NPC component, whatever else they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> NPC {
        get {
            if (_matcherNPC == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.NPC);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNPC = matcher;
            }

            return _matcherNPC;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherOptional;

    /// <summary>
    /// Matches entities carrying the component listed as Optional in GameComponentsLookup. Despite
    /// the name, this is an ordinary all-of test on that one index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Optional {
        get {
            if (_matcherOptional == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Optional);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOptional = matcher;
            }

            return _matcherOptional;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherOwner;

    /// <summary>
    /// Selects entities that hold Owner, regardless of any other components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Owner {
        get {
            if (_matcherOwner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Owner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOwner = matcher;
            }

            return _matcherOwner;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPassiveStats;

    /// <summary>
    /// Matches entities with PassiveStats. Stats is a different index and does not satisfy this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PassiveStats {
        get {
            if (_matcherPassiveStats == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PassiveStats);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPassiveStats = matcher;
            }

            return _matcherPassiveStats;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPlayerCharacter;

    /// <summary>
    /// Matches entities holding PlayerCharacter. PlayerControlled and PlayerId are tested by their
    /// own matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerCharacter {
        get {
            if (_matcherPlayerCharacter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerCharacter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerCharacter = matcher;
            }

            return _matcherPlayerCharacter;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPlayerControlled;

    /// <summary>
    /// Matches entities carrying PlayerControlled, whether or not PlayerCharacter is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerControlled {
        get {
            if (_matcherPlayerControlled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerControlled);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerControlled = matcher;
            }

            return _matcherPlayerControlled;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPlayerId;

    /// <summary>
    /// Selects entities that have PlayerId. The two listener variants that follow are separate
    /// indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerId {
        get {
            if (_matcherPlayerId == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerId);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerId = matcher;
            }

            return _matcherPlayerId;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPlayerIdListener;

    /// <summary>
    /// Matches entities with PlayerIdListener. It does not require PlayerId on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerIdListener {
        get {
            if (_matcherPlayerIdListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerIdListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerIdListener = matcher;
            }

            return _matcherPlayerIdListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPlayerIdRemovedListener;

    /// <summary>
    /// Matches entities holding PlayerIdRemovedListener, distinct from both PlayerId and
    /// PlayerIdListener.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerIdRemovedListener {
        get {
            if (_matcherPlayerIdRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerIdRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerIdRemovedListener = matcher;
            }

            return _matcherPlayerIdRemovedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherPosition;

    /// <summary>
    /// Matches entities carrying Position. For example, AllOf(Position, View) finds entities that
    /// have both a position and a View component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Position);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectile;

    /// <summary>
    /// Matches entities with the Projectile component. The many Projectile-prefixed components that
    /// follow each use their own index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Projectile {
        get {
            if (_matcherProjectile == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Projectile);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectile = matcher;
            }

            return _matcherProjectile;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileArmingTime;

    /// <summary>
    /// Selects entities holding ProjectileArmingTime, regardless of whether Projectile is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileArmingTime {
        get {
            if (_matcherProjectileArmingTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileArmingTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileArmingTime = matcher;
            }

            return _matcherProjectileArmingTime;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileAttack;

    /// <summary>
    /// Matches entities that have ProjectileAttack. It is not implied by AttackCommand or
    /// Projectile.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileAttack {
        get {
            if (_matcherProjectileAttack == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileAttack);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileAttack = matcher;
            }

            return _matcherProjectileAttack;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileCommand;

    /// <summary>
    /// Matches entities with ProjectileCommand, whatever else they carry.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileCommand {
        get {
            if (_matcherProjectileCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileCommand = matcher;
            }

            return _matcherProjectileCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileLaunchParams;

    /// <summary>
    /// Matches entities holding ProjectileLaunchParams. AllOf(Projectile, ProjectileLaunchParams)
    /// requires both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileLaunchParams {
        get {
            if (_matcherProjectileLaunchParams == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileLaunchParams);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileLaunchParams = matcher;
            }

            return _matcherProjectileLaunchParams;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileMotionPhase;

    /// <summary>
    /// Selects entities with ProjectileMotionPhase. ProjectileState is a different index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileMotionPhase {
        get {
            if (_matcherProjectileMotionPhase == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileMotionPhase);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileMotionPhase = matcher;
            }

            return _matcherProjectileMotionPhase;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileState;

    /// <summary>
    /// Matches entities carrying ProjectileState, independent of ProjectileMotionPhase.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileState {
        get {
            if (_matcherProjectileState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileState = matcher;
            }

            return _matcherProjectileState;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileStats;

    /// <summary>
    /// Matches entities holding ProjectileStats. Neither Stats nor PassiveStats satisfies this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileStats {
        get {
            if (_matcherProjectileStats == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileStats);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileStats = matcher;
            }

            return _matcherProjectileStats;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileTargetEntity;

    /// <summary>
    /// Matches entities with ProjectileTargetEntity. An entity with only ProjectileTargetPosition
    /// does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileTargetEntity {
        get {
            if (_matcherProjectileTargetEntity == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileTargetEntity);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileTargetEntity = matcher;
            }

            return _matcherProjectileTargetEntity;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileTargetPosition;

    /// <summary>
    /// Selects entities that hold ProjectileTargetPosition. AnyOf(ProjectileTargetEntity,
    /// ProjectileTargetPosition) catches entities with either one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileTargetPosition {
        get {
            if (_matcherProjectileTargetPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileTargetPosition);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileTargetPosition = matcher;
            }

            return _matcherProjectileTargetPosition;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileView;

    /// <summary>
    /// Matches entities carrying ProjectileView. This index is separate from View and
    /// ProjectileViewController.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileView {
        get {
            if (_matcherProjectileView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileView);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileView = matcher;
            }

            return _matcherProjectileView;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileViewController;

    /// <summary>
    /// Matches entities holding ProjectileViewController, regardless of ProjectileView.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileViewController {
        get {
            if (_matcherProjectileViewController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileViewController);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileViewController = matcher;
            }

            return _matcherProjectileViewController;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherProjectileViewTrail;

    /// <summary>
    /// Matches entities with ProjectileViewTrail, whatever other view components they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileViewTrail {
        get {
            if (_matcherProjectileViewTrail == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileViewTrail);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileViewTrail = matcher;
            }

            return _matcherProjectileViewTrail;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherQuestSpawner;

    /// <summary>
    /// Selects entities that have QuestSpawner. Spawner is a different index and is not covered
    /// here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestSpawner {
        get {
            if (_matcherQuestSpawner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestSpawner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestSpawner = matcher;
            }

            return _matcherQuestSpawner;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRangedWeaponHPReduction;

    /// <summary>
    /// Matches entities holding RangedWeaponHPReduction. Its listener and removed-listener variants
    /// follow as separate indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RangedWeaponHPReduction {
        get {
            if (_matcherRangedWeaponHPReduction == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RangedWeaponHPReduction);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRangedWeaponHPReduction = matcher;
            }

            return _matcherRangedWeaponHPReduction;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRangedWeaponHPReductionListener;

    /// <summary>
    /// Matches entities with RangedWeaponHPReductionListener, whether or not the base component is
    /// present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RangedWeaponHPReductionListener {
        get {
            if (_matcherRangedWeaponHPReductionListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RangedWeaponHPReductionListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRangedWeaponHPReductionListener = matcher;
            }

            return _matcherRangedWeaponHPReductionListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRangedWeaponHPReductionRemovedListener;

    /// <summary>
    /// Matches entities carrying RangedWeaponHPReductionRemovedListener, independent of the other
    /// two related indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RangedWeaponHPReductionRemovedListener {
        get {
            if (_matcherRangedWeaponHPReductionRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RangedWeaponHPReductionRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRangedWeaponHPReductionRemovedListener = matcher;
            }

            return _matcherRangedWeaponHPReductionRemovedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherReviveCount;

    /// <summary>
    /// Selects entities with ReviveCount. Revived is a different component and does not satisfy
    /// this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveCount {
        get {
            if (_matcherReviveCount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveCount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveCount = matcher;
            }

            return _matcherReviveCount;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherReviveCountListener;

    /// <summary>
    /// Matches entities holding ReviveCountListener, regardless of ReviveCount.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveCountListener {
        get {
            if (_matcherReviveCountListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveCountListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveCountListener = matcher;
            }

            return _matcherReviveCountListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherReviveCountRemovedListener;

    /// <summary>
    /// Matches entities with ReviveCountRemovedListener. This index is distinct from both
    /// ReviveCount and ReviveCountListener.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveCountRemovedListener {
        get {
            if (_matcherReviveCountRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveCountRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveCountRemovedListener = matcher;
            }

            return _matcherReviveCountRemovedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRevived;

    /// <summary>
    /// Matches entities that have Revived, whatever their ReviveCount.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Revived {
        get {
            if (_matcherRevived == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Revived);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRevived = matcher;
            }

            return _matcherRevived;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRevivedListener;

    /// <summary>
    /// Selects entities carrying RevivedListener. It does not require Revived itself.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RevivedListener {
        get {
            if (_matcherRevivedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RevivedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRevivedListener = matcher;
            }

            return _matcherRevivedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRigidbody2D;

    /// <summary>
    /// Matches entities holding Rigidbody2D. Inside GameMatcher, the simple name Rigidbody2D
    /// resolves to this property, hiding any type with the same name.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rigidbody2D {
        get {
            if (_matcherRigidbody2D == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rigidbody2D);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRigidbody2D = matcher;
            }

            return _matcherRigidbody2D;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRollCommand;

    /// <summary>
    /// Matches entities with RollCommand. Rolling is tested separately, so an entity with only
    /// Rolling does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RollCommand {
        get {
            if (_matcherRollCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RollCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRollCommand = matcher;
            }

            return _matcherRollCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherRolling;

    /// <summary>
    /// Matches entities carrying Rolling, whether or not RollCommand is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rolling {
        get {
            if (_matcherRolling == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rolling);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRolling = matcher;
            }

            return _matcherRolling;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSetUnitFlags;

    /// <summary>
    /// Selects entities that hold SetUnitFlags. UnitFlags is a different index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SetUnitFlags {
        get {
            if (_matcherSetUnitFlags == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SetUnitFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSetUnitFlags = matcher;
            }

            return _matcherSetUnitFlags;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSize;

    /// <summary>
    /// Matches entities with Size. UnitSize is its own index, and this matcher ignores it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Size {
        get {
            if (_matcherSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Size);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSize = matcher;
            }

            return _matcherSize;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpawnCommand;

    /// <summary>
    /// Matches entities holding SpawnCommand. Spawned, SpawnedListener and Spawner each use other
    /// indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnCommand {
        get {
            if (_matcherSpawnCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnCommand = matcher;
            }

            return _matcherSpawnCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpawned;

    /// <summary>
    /// Matches entities that have Spawned, regardless of SpawnCommand.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Spawned {
        get {
            if (_matcherSpawned == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Spawned);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawned = matcher;
            }

            return _matcherSpawned;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpawnedListener;

    /// <summary>
    /// Selects entities carrying SpawnedListener, independent of whether Spawned is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnedListener {
        get {
            if (_matcherSpawnedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnedListener = matcher;
            }

            return _matcherSpawnedListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpawner;

    /// <summary>
    /// Matches entities with Spawner. QuestSpawner and SpikeTrapSpawner do not satisfy this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Spawner {
        get {
            if (_matcherSpawner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Spawner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawner = matcher;
            }

            return _matcherSpawner;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpawnerRef;

    /// <summary>
    /// Matches entities holding SpawnerRef. An entity with only Spawner does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnerRef {
        get {
            if (_matcherSpawnerRef == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnerRef);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnerRef = matcher;
            }

            return _matcherSpawnerRef;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpellFlags;

    /// <summary>
    /// Matches entities with SpellFlags, whatever other spell components they carry.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpellFlags {
        get {
            if (_matcherSpellFlags == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellFlags = matcher;
            }

            return _matcherSpellFlags;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpellStatusRef;

    /// <summary>
    /// Selects entities that have SpellStatusRef. SpellStatusRefListener is tested by the next
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpellStatusRef {
        get {
            if (_matcherSpellStatusRef == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellStatusRef);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellStatusRef = matcher;
            }

            return _matcherSpellStatusRef;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpellStatusRefListener;

    /// <summary>
    /// Matches entities carrying SpellStatusRefListener, whether or not SpellStatusRef is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpellStatusRefListener {
        get {
            if (_matcherSpellStatusRefListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellStatusRefListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellStatusRefListener = matcher;
            }

            return _matcherSpellStatusRefListener;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpikeTrapBaseData;

    /// <summary>
    /// Matches entities holding SpikeTrapBaseData. AllOf(SpikeTrap, SpikeTrapBaseData) requires
    /// both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpikeTrapBaseData {
        get {
            if (_matcherSpikeTrapBaseData == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpikeTrapBaseData);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpikeTrapBaseData = matcher;
            }

            return _matcherSpikeTrapBaseData;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpikeTrap;

    /// <summary>
    /// Matches entities with SpikeTrap, regardless of SpikeTrapBaseData or SpikeTrapSpawner.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpikeTrap {
        get {
            if (_matcherSpikeTrap == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpikeTrap);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpikeTrap = matcher;
            }

            return _matcherSpikeTrap;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSpikeTrapSpawner;

    /// <summary>
    /// Selects entities carrying SpikeTrapSpawner. The generic Spawner index is not implied.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpikeTrapSpawner {
        get {
            if (_matcherSpikeTrapSpawner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpikeTrapSpawner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpikeTrapSpawner = matcher;
            }

            return _matcherSpikeTrapSpawner;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSprinting;

    /// <summary>
    /// Matches entities holding Sprinting, whatever else they hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Sprinting {
        get {
            if (_matcherSprinting == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Sprinting);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSprinting = matcher;
            }

            return _matcherSprinting;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherStats;

    /// <summary>
    /// Matches entities with Stats. PassiveStats and ProjectileStats are separate indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Stats {
        get {
            if (_matcherStats == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Stats);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStats = matcher;
            }

            return _matcherStats;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherSwapPlayerCommand;

    /// <summary>
    /// Selects entities that have SwapPlayerCommand, independent of PlayerId.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SwapPlayerCommand {
        get {
            if (_matcherSwapPlayerCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SwapPlayerCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSwapPlayerCommand = matcher;
            }

            return _matcherSwapPlayerCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherTeleportCommand;

    /// <summary>
    /// Matches entities holding TeleportCommand. As with the other command components, an AllOf
    /// with one index matches whenever that component is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TeleportCommand {
        get {
            if (_matcherTeleportCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TeleportCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTeleportCommand = matcher;
            }

            return _matcherTeleportCommand;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherTimedDestroy;

    /// <summary>
    /// Matches entities carrying TimedDestroy. Destroyed is a different index and is not implied.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TimedDestroy {
        get {
            if (_matcherTimedDestroy == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TimedDestroy);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimedDestroy = matcher;
            }

            return _matcherTimedDestroy;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherTimerComplete;

    /// <summary>
    /// Matches entities with TimerComplete, whether or not Timer is also present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TimerComplete {
        get {
            if (_matcherTimerComplete == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TimerComplete);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimerComplete = matcher;
            }

            return _matcherTimerComplete;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherTimer;

    /// <summary>
    /// Selects entities that hold Timer. An entity that has only TimerComplete does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Timer {
        get {
            if (_matcherTimer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Timer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherToBeActivated;

    /// <summary>
    /// Matches entities holding ToBeActivated. Active is a different index and is not checked here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ToBeActivated {
        get {
            if (_matcherToBeActivated == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ToBeActivated);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherToBeActivated = matcher;
            }

            return _matcherToBeActivated;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherToBeDeactivated;

    /// <summary>
    /// Matches entities with ToBeDeactivated. AnyOf(ToBeActivated, ToBeDeactivated) would catch
    /// entities with either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ToBeDeactivated {
        get {
            if (_matcherToBeDeactivated == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ToBeDeactivated);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherToBeDeactivated = matcher;
            }

            return _matcherToBeDeactivated;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherTrigger;

    /// <summary>
    /// Matches entities carrying Trigger. DamageTrigger is a separate index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Trigger {
        get {
            if (_matcherTrigger == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Trigger);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTrigger = matcher;
            }

            return _matcherTrigger;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherUnit;

    /// <summary>
    /// Selects entities with Unit. The Unit-prefixed components that follow each have their own
    /// index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Unit {
        get {
            if (_matcherUnit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Unit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnit = matcher;
            }

            return _matcherUnit;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherUnitFlags;

    /// <summary>
    /// Matches entities holding UnitFlags. An entity with only SetUnitFlags does not match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitFlags {
        get {
            if (_matcherUnitFlags == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitFlags = matcher;
            }

            return _matcherUnitFlags;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherUnitLevel;

    /// <summary>
    /// Matches entities with UnitLevel, regardless of Unit.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitLevel {
        get {
            if (_matcherUnitLevel == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitLevel = matcher;
            }

            return _matcherUnitLevel;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherUnitSize;

    /// <summary>
    /// Matches entities carrying UnitSize. Size is tested by its own matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitSize {
        get {
            if (_matcherUnitSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitSize);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitSize = matcher;
            }

            return _matcherUnitSize;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherUnitTypeFilter;

    /// <summary>
    /// Selects entities that hold UnitTypeFilter, whatever else they carry.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitTypeFilter {
        get {
            if (_matcherUnitTypeFilter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitTypeFilter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitTypeFilter = matcher;
            }

            return _matcherUnitTypeFilter;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherUnitViewController;

    /// <summary>
    /// Matches entities with UnitViewController. ProjectileViewController and Controller are
    /// different indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitViewController {
        get {
            if (_matcherUnitViewController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitViewController);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitViewController = matcher;
            }

            return _matcherUnitViewController;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherVFX;

    /// <summary>
    /// Matches entities holding VFX, independent of View.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> VFX {
        get {
            if (_matcherVFX == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.VFX);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVFX = matcher;
            }

            return _matcherVFX;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherView;

    /// <summary>
    /// Matches entities with View. For example, an entity with both View and Position matches,
    /// while one with only ProjectileView does not.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> View {
        get {
            if (_matcherView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.View);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherWaterWalkingStatMod;

    /// <summary>
    /// Selects entities carrying WaterWalkingStatMod. Stats is not required on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> WaterWalkingStatMod {
        get {
            if (_matcherWaterWalkingStatMod == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.WaterWalkingStatMod);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWaterWalkingStatMod = matcher;
            }

            return _matcherWaterWalkingStatMod;
        }
    }

    static Entitas.IMatcher<GameEntity> _matcherWeapon;

    /// <summary>
    /// Matches entities holding Weapon, the last cached single-component matcher. It is built the
    /// same way as Active, with a cast and names set before the field is stored.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Weapon {
        get {
            if (_matcherWeapon == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Weapon);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWeapon = matcher;
            }

            return _matcherWeapon;
        }
    }
}

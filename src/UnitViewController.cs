/*
 * Pooled MonoBehaviour that binds one game entity to Unity physics colliders, combat and aggro
 * sensors, and a pooled visual model. Initialize links the GameObjects to the entity, sets
 * collider sizes and layers by role, and adds the Rigidbody2D component to the entity. Activate
 * then enables physics and attaches the model. Deactivate clears this entity from sensed targets,
 * disables physics and detaches the model, and returning to the pool tears everything down again.
 * Execute keeps the model and any quest marker on the body each frame. Teleports and deaths run
 * through the animator and animation events, and the rest of the game reads their progress through
 * the entity's unitFlags.
 */
using System;
using System.Collections;
using CatQuest;
using CatQuest.Data;
using DG.Tweening;
using Entitas.Unity;
using Gardaro.Core;
using UnityEngine;
using Random = UnityEngine.Random;

[Game]
public class UnitViewController : PoolableMonoBehaviour, IInCombatModeListener, IInCombatModeRemovedListener {
  [SerializeField] float shakeDuration;
  [SerializeField] Vector3 shakeStrength;
  [SerializeField] int shakeVibrato;
  [SerializeField] float shakeRandomness;

  /// <summary>
  /// This public field hides the inherited Component.transform, and every use in this class reads
  /// the field, so it has to be assigned for Execute to work.
  /// </summary>
  public Transform transform;

  public Rigidbody2D rb;
  public CircleCollider2D rbCollider;

  public CircleCollider2D hitbox;

  [SerializeField] Transform clickboxContainer;

  public SphereCollider clickbox;

  public CircleCollider2D collectorBox;

  public CombatSensor combatSensor;
  [SerializeField] AggroSensor aggroSensor;

  /// <summary>
  /// Set at the end of Initialize and cleared by TearDown; Execute returns early and
  /// OnReturnInstance skips TearDown while it is false.
  /// </summary>
  public bool initialized;

  PlayerCollider playerCollider;

  bool isQuestObjective;
  WorldUIQuestObjectiveViewController objectiveViewController;

  bool hadSpellTint;

  public Unit model { get; private set; }
  public GameEntity entity { get; private set; }

  public void Initialize(GameEntity e) {
    entity = e;

    // The root, clickbox and hitbox GameObjects are all linked here, and TearDown unlinks the same
    // three.
    gameObject.Link(e);
    clickbox.gameObject.Link(e);
    hitbox.gameObject.Link(e);

    SetMoverSize(e.unit.data.moverSize);
    SetHitboxSize(e.unit.data.hitboxSize);

    combatSensor.Initialize(e);
    aggroSensor.Initialize(e);

    // The NPC, monster and player blocks are separate ifs rather than else-ifs, so an entity with
    // several of these flags runs each matching block, and later blocks overwrite layers and mass.
    if (e.isNPC) {
      SetMoverLayer(Constants.Layer.NPCMover);
      SetHitboxLayer(Constants.Layer.Interactable);

      aggroSensor.Deactivate();
      // A body this heavy barely moves when bodies of mass 1 collide with it.
      rb.mass = 100000;
    }

    if (e.isMonster) {
      SetMoverLayer(Constants.Layer.Mover);
      SetHitboxLayer(Constants.Layer.MonsterHitbox);
      SetClickboxSize();
      
      // Only monsters get these listeners, so only monsters swap between aggro and combat sensing
      // when combat mode changes.
      e.AddInCombatModeListener(this);
      e.AddInCombatModeRemovedListener(this);
        
      rb.mass = 1;
    }

    if (e.isPlayerControlled) {
      SetMoverLayer(Constants.Layer.PlayerMover);
      SetHitboxLayer(Constants.Layer.PlayerHitbox);
      SetClickboxEnabled(false);

      combatSensor.Activate();
      aggroSensor.Deactivate();

      if (e.isAIPlayer == false) {
        SetCollectorboxEnabled(true);
      }

      // Each Initialize adds a new PlayerCollider, and TearDown destroys it. AI players get one
      // too, but it starts inactive.
      playerCollider = gameObject.AddComponent<PlayerCollider>();
      playerCollider.isActive = e.isAIPlayer == false;
    }

    // Units with the CannotMove constraint get a kinematic body, which forces and collisions do
    // not push.
    if (e.unit.data.unitConstraints.HasUnitConstraint(UnitConstraints.CannotMove)) {
      rb.bodyType = RigidbodyType2D.Kinematic;
    } else {
      rb.bodyType = RigidbodyType2D.Dynamic;
    }

    e.AddRigidbody2D(rb);

    // The && short-circuits, so spawnerRef is read only for quest-active units, and those units
    // need a SpawnerRef. The result decides whether AttachModel creates a quest marker.
    isQuestObjective = entity.isActiveForQuest &&
                       entity.spawnerRef.value.isOptional == false &&
                       entity.spawnerRef.value.isHideMonsterTracker == false; //ignore optionals

    initialized = true;
  }

  public void Execute() {
    // Don't run when not initialized (after return to pool)
    if (initialized == false) {
      return;
    }

    // Assumes Activate has already attached a model. Both the model and the marker take the
    // y-based sorting value plus one.
    model.transform.position = transform.position;
    model.SetSortingOrder(Formula.GetSortingOrder(transform.position.y) + 1);

    if (objectiveViewController != null) {
      objectiveViewController.transform.position = transform.position;
      objectiveViewController.sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y) + 1;
    }

    // Attempt to fix ping pong animation issue - AI Players are not colliding with NPCs
    if (entity.isNPC) {
      // Players with ids 0 and 1 must exist with view controllers here. Collisions with them are
      // ignored while the NPC moves and restored as soon as isMoving turns false.
      GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
      GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

      UnityEngine.Physics2D.IgnoreCollision(rbCollider, player1.unitViewController.value.rbCollider, entity.isMoving);
      UnityEngine.Physics2D.IgnoreCollision(rbCollider, player2.unitViewController.value.rbCollider, entity.isMoving);
    }
  }

  public void TearDown() {
    gameObject.Unlink();
    clickbox.gameObject.Unlink();
    hitbox.gameObject.Unlink();

    combatSensor.TearDown();
    aggroSensor.TearDown();

    // Undoes AddRigidbody2D from Initialize. Clearing entity and initialized afterwards makes
    // later Execute calls return early.
    entity.RemoveRigidbody2D();

    if (playerCollider) {
      Destroy(playerCollider);
    }

    entity = null;
    initialized = false;
  }

  void AttachModel(UnitData data, float duration) {
    // Attaching over an existing model detaches the old one with zero fade before fetching a new
    // one.
    if (model != null) {
      Debug.LogWarningFormat("UnitViewController {0}- warning for model already attached", gameObject.name);
      DetachModel(0.0f);
    }

    // The model comes from the shared pool, fades in over the given duration and starts in the
    // idle state.
    model = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<Unit>(data.prefab);
    model.Initialize(entity);
    model.SetScale(data.scale);
    model.SetSkin(entity.unit.data.skin);
    model.FadeIn(duration);
    SetAnimatorState(Constants.AnimatorHash.IdleState);

    if (isQuestObjective) {
      objectiveViewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.
        GetInstance<WorldUIQuestObjectiveViewController>();

      // The marker arrow sits 0.1 above the unit's height, e.g. size.y 2 puts it at 2.1. Execute
      // then keeps the marker on the unit's position.
      objectiveViewController.arrowTransform.localPosition = new Vector3(0.0f, entity.unit.data.size.y + 0.1f, 0.0f);
    }
  }

  void DetachModel(float duration) {
    if (model != null) {
      // The animator is switched off before the fade so the model holds its pose. The reference is
      // cleared at once while the old instance keeps fading.
      model.animator.enabled = false;
      model.FadeOut(duration, true);
      model = null;
    }

    if (objectiveViewController != null) {
      objectiveViewController.Destroy();
      objectiveViewController = null;
    }
  }

  protected void SetName(string name) => gameObject.name = name;

  protected void SetMoverSize(float radius) => rbCollider.radius = radius;

  protected void SetMoverLayer(int layer) => gameObject.layer = layer;

  protected void SetHitboxSize(float radius) => hitbox.radius = radius;

  protected void SetHitboxLayer(int layer) => hitbox.gameObject.layer = layer;

  protected void SetClickboxSize() {
    clickbox.radius = entity.unit.data.clickboxRadius;
    clickbox.center = new Vector3(0.0f, entity.unit.data.clickboxOffset, 0.0f);

    clickboxContainer.rotation = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.transform.rotation;
  }

  protected void SetClickboxEnabled(bool enabled) => clickbox.enabled = enabled;

  public void SetCollectorboxEnabled(bool enabled) => collectorBox.gameObject.SetActive(enabled);

  public void SetPlayerColliderActive(bool active) => playerCollider.isActive = active;

  public void SetHitBoxEnabled(bool enabled) => hitbox.enabled = enabled;

  public void Activate(float duration) {
    rb.simulated = true;
    rbCollider.enabled = true;
    hitbox.enabled = true;
    // The clickbox is enabled only for monsters, the only role whose clickbox Initialize sizes.
    clickbox.enabled = entity.isMonster;
    collectorBox.enabled = true;

    AttachModel(entity.unit.data, duration);
  }

  public void Deactivate(float duration, bool destroy) {
    // Each target held by the combat sensor is looked up in the combat context's SensedBy index,
    // and this entity is removed from its sources. Each target therefore needs a matching combat
    // entity, or the lookup yields nothing to remove from.
    foreach (var target in combatSensor.targets) {
      var targetEntity = Contexts.sharedInstance.combat.GetEntityWithSensedBy(target);

      targetEntity.sensedBy.sources.Remove(entity);
    }

    DisableComponents();
    DetachModel(duration);

    if (destroy) {
      Destroy();
    }
  }

  /// <summary>
  /// New instances start with all physics parts disabled until Activate is called.
  /// </summary>
  protected internal override void OnCreateInstance() {
    DisableComponents();
  }

  protected internal override void OnGetInstance() {
  }

  /// <summary>
  /// A returned instance is disabled, its model detached immediately, and it is torn down only if
  /// Initialize ran, because TearDown works on the linked entity.
  /// </summary>
  protected internal override void OnReturnInstance() {
    DisableComponents();

    if (model != null) {
      DetachModel(0.0f);
    }

    if (initialized) {
      TearDown();
    }
  }

  void DisableComponents() {
    rb.simulated = false;
    rbCollider.enabled = false;
    hitbox.enabled = false;
    clickbox.enabled = false;
    collectorBox.enabled = false;
  }

  public void Squash() {
    // Running tweens are killed so squashes do not stack. The sign of x scale carries facing, e.g.
    // x -1.3 resets to (-1, 1, 1), tweens to (-xAmount, yAmount, 1) and yoyos back over two loops.
    model.transform.DOKill();
    int facingDirection = model.transform.localScale.x > 0.0f ? 1 : -1;

    var curScale = Vector3.one;
    curScale.x *= facingDirection;
    model.transform.localScale = curScale;

    var settings = Contexts.sharedInstance.config.gameConfig.value.unitViewSquashSettings;

    model.transform.DOScale(new Vector3(facingDirection * settings.xAmount, settings.yAmount, 1.0f), settings.duration)
      .SetEase(settings.easeType)
      .SetLoops(2, LoopType.Yoyo);
  }

  /// <summary>
  /// Each handler unsubscribes itself after firing once. CanSwapTeleport is set when the
  /// teleport-out animation ends and cleared when teleport-in ends.
  /// </summary>
  public void SwapTeleport() {
    model.animationEventHandler.OnTeleportOutEnd += AnimationEventHandler_OnSwapTeleportOutEnd;
    model.animationEventHandler.OnTeleportInEnd += AnimationEventHandler_OnSwapTeleportInEnd;
    model.SetAnimatorState(Constants.AnimatorHash.SwapState);
  }

  /// <summary>
  /// CannotTeleport stays set from this call until the teleport-in animation ends. The move itself
  /// happens only at teleport-out end, as a TeleportCommand carrying the stored position.
  /// </summary>
  public void Teleport(Vector3 position) {
    targetPosition = position;
    model.animationEventHandler.OnTeleportOutEnd += AnimationEventHandler_OnTeleportOutEnd;
    model.animationEventHandler.OnTeleportInEnd += AnimationEventHandler_OnTeleportInEnd;
    model.SetAnimatorState(Constants.AnimatorHash.TeleportState);

    entity.unitFlags.value |= UnitFlags.CannotTeleport;
  }

  /// <summary>
  /// Shared between Teleport and its teleport-out handler, so a second Teleport before that event
  /// fires replaces the destination.
  /// </summary>
  Vector3 targetPosition;

  void AnimationEventHandler_OnTeleportOutEnd() {
    entity.ReplaceTeleportCommand(targetPosition);

    model.animationEventHandler.OnTeleportOutEnd -= AnimationEventHandler_OnTeleportOutEnd;
  }

  void AnimationEventHandler_OnTeleportInEnd() {
    entity.unitFlags.value &= ~UnitFlags.CannotTeleport;

    model.animationEventHandler.OnTeleportInEnd -= AnimationEventHandler_OnTeleportInEnd;
  }

  void AnimationEventHandler_OnSwapTeleportOutEnd() {
    entity.unitFlags.value |= UnitFlags.CanSwapTeleport;

    model.animationEventHandler.OnTeleportOutEnd -= AnimationEventHandler_OnSwapTeleportOutEnd;
  }

  void AnimationEventHandler_OnSwapTeleportInEnd() {
    entity.unitFlags.value &= ~UnitFlags.CanSwapTeleport;

    model.animationEventHandler.OnTeleportInEnd -= AnimationEventHandler_OnSwapTeleportInEnd;
  }

  public void SetAnimatorState(int stateNameHash) {
    if (model != null) {
      model.SetAnimatorState(stateNameHash);
    }
  }

  /// <summary>
  /// These three setters use model without a null check, unlike SetAnimatorState and
  /// SetAnimatorSpeed, so call them only while a model is attached.
  /// </summary>
  public void SetAnimatorTrigger(int paramHash) => model.animator.SetTrigger(paramHash);

  public void SetAnimatorBool(int paramHash, bool value) => model.animator.SetBool(paramHash, value);

  public void SetAnimatorFloat(int paramHash, float value) => model.animator.SetFloat(paramHash, value);

  public void SetAnimatorSpeed(float speed) {
    if (model != null) {
      model.animator.speed = speed;
    }
  }

  public void SetSkin(UnitSkinData data) => model.SetSkin(data);

  public Animator GetAnimator() => model.animator;

  /// <summary>
  /// There are three death paths: giants, models whose name contains Humanoid, and all others. Each
  /// path reports progress through the DieAnimStarted and DieAnimEnded flags or leaves that to
  /// other code.
  /// </summary>
  public void PlayDeathAnimation() {
    SetClickboxEnabled(false);
    SetHitBoxEnabled(false);

    bool isGiant = entity.unit.data.isGiant;
    bool isBoss = entity.unit.data.isBoss;

    if (isGiant) {
      // Giants turn off the standard death sound and effect flags, and the scattered bursts below
      // play instead.
      entity.unitFlags.value = entity.unitFlags.value.SetUnitFlag(UnitFlags.CannotPlayDeathSFX |
                                                                  UnitFlags.CannotPlayDeathVFX);
      model.animator.SetTrigger(Constants.AnimatorHash.DieTrigger);

      var gameConfigData = Contexts.sharedInstance.config.gameConfig.value;
      float fadeDuration = isBoss ? gameConfigData.animations.giantBossDeathFadeTime : 
        gameConfigData.animations.giantDeathFadeTime;

      // The burst count is ten per second of fade, e.g. a fade of 1.5 gives 15 bursts. Each burst
      // is offset by -0.75 to 0.75 in x and -0.5 to 1.5 in y, with a random delay inside the fade.
      for (int index = 0; index < 10 * fadeDuration; index++) {
        var initialPosition = entity.position.value;
        initialPosition.x += (Random.value * 1.5f) - 0.75f;
        initialPosition.y += (Random.value * 2.0f) - 0.5f;
        StartCoroutine(PlayDeathVFX(initialPosition, Random.value * fadeDuration));
      }

      if (isBoss) {
          // Stop bgm here (stop music coming in)
          entity.unitFlags.value = entity.unitFlags.value.SetUnitFlag(UnitFlags.CannotSpawnDrops);
          Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

          Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
          
          Contexts.sharedInstance.audio.StopBGM(3.0f);
          Contexts.sharedInstance.audio.CreateSFX(gameConfigData.sounds.bossGrowl);

          Contexts.sharedInstance.framework.cameraService.value.TransitionExit(Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.deathOfBossFadeIn, () => {
            entity.unitViewController.value.model.FadeOut(0.0f, false);

            // Prevent drops from spawning when they would be sorted behind the faded out boss
            ScriptingUtils.SpawnDrops(entity.unit.data, entity.unitLevel.value, entity.position.value);

            Contexts.sharedInstance.framework.cameraService.value.TransitionEnter(Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.deathOfBossFadeOut, () => {
              Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);

              Contexts.sharedInstance.gameState.CreateUnpauseCommand();
              entity.unitFlags.value = entity.unitFlags.value.SetUnitFlag(UnitFlags.DieAnimEnded);
            });
          }, false);
      } else {
        // A non-boss giant fades out, and a coroutine sets DieAnimEnded after the same duration.
        model.FadeOut(fadeDuration, false);
        StartCoroutine(SetDieAnimFlag(entity, fadeDuration));
      }
    } else if (model.name.Contains("Humanoid")) {
      // Any pending hit trigger and the rolling state are cleared before the die trigger fires.
      // This path sets no death flags itself.
      model.animator.ResetTrigger(Constants.AnimatorHash.HitTrigger);
      model.animator.SetBool(Constants.AnimatorHash.IsRollingParam, false);
      model.animator.SetTrigger(Constants.AnimatorHash.DieTrigger);
      Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterDeath);
    } else {
      // With no death animation, the animator stops and both flags are set together, so the death
      // counts as finished at once.
      model.animator.enabled = false;
      entity.unitFlags.value = entity.unitFlags.value.SetUnitFlag(UnitFlags.DieAnimStarted);
      entity.unitFlags.value = entity.unitFlags.value.SetUnitFlag(UnitFlags.DieAnimEnded);
      Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterDeath);
    }
  }

  IEnumerator PlayDeathVFX(Vector3 position, float delay) {
    yield return new WaitForSeconds(delay);

    Contexts.sharedInstance.game.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.deathVFXData, position);
    Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterDeath);
  }

  IEnumerator SetDieAnimFlag(GameEntity e, float delay) {
    yield return new WaitForSeconds(delay);
    e.unitFlags.value = e.unitFlags.value.SetUnitFlag(UnitFlags.DieAnimEnded);
  }

  /// <summary>
  /// A monster in combat mode senses with the combat sensor only; leaving combat mode swaps back to
  /// the aggro sensor.
  /// </summary>
  public void OnInCombatMode(GameEntity entity) {
    aggroSensor.Deactivate();
    combatSensor.Activate();
  }

  public void OnInCombatModeRemoved(GameEntity entity) {
    combatSensor.Deactivate();
    aggroSensor.Activate();
  }
}

/*
 * Unit is the pooled view of a game entity. Initialize picks an animator controller from the
 * monster type and the unit data. The pool hooks save the prefab's own controller and restore it
 * on every reuse, so one use's choice never leaks into the next. Fades run as a coroutine over the
 * body and shadow renderers. UnitAnimationEventHandler receives animation events from the clips
 * and turns them into weapon swings, dash attacks, footstep sounds and VFX, tint changes and
 * events for other code. It finds the entity through the parent Unit.
 */
using Gardaro.Core;
using System;
using System.Collections;
using CatQuest.Data;
using UnityEngine;
using Gardaro;
using CQ2;
using CatQuest.Extension;
using DG.Tweening;

public class Unit : PoolableMonoBehaviour, ITintable
{
    public GameObject container;
    public Transform containerTransform;
    public Animator animator;
    public UnitSkin skin;
    public SpriteRenderer[] bodyRenderers;
    public SpriteRenderer shadowRenderer;
    public UnityEngine.Rendering.SortingGroup rootSortingGroup;

    public SpriteRendererTinter tinter;

    public Transform frontLaunchPoint;
    public Transform backLaunchPoint;

    [SerializeField]
    public UnitAnimationEventHandler animationEventHandler;

    public GameEntity entity;

    RuntimeAnimatorController cachedAnimatorController;

    public void Initialize(GameEntity entity)
    {
        this.entity = entity;

        // Monster types the switch does not list keep the controller set when the unit left the
        // pool.
        if (entity.isMonster)
        {
            var config = Contexts.sharedInstance.config.gameConfig.value.monsterAnimatorControllers;
            switch (ScriptingUtils.GetMonsterTypeFromName(entity.unit.data.prefab.name))
            {
                case MonsterType.Basic:
                    animator.runtimeAnimatorController = config.basic;

                    // The double negation makes this true exactly when isRanged is true. The
                    // shooter variant is used only if the config has one; otherwise the base
                    // controller chosen above stays.
                    if (!entity.unit.data.isRanged == false && config.basicShooter != null)
                    {
                        animator.runtimeAnimatorController = config.basicShooter;
                    }

                    break;
                case MonsterType.Flying:
                    animator.runtimeAnimatorController = config.flying;

                    if (!entity.unit.data.isRanged == false && config.flyingShooter != null)
                    {
                        animator.runtimeAnimatorController = config.flyingShooter;
                    }

                    break;
                case MonsterType.Flying2:
                    animator.runtimeAnimatorController = config.flying2;

                    if (!entity.unit.data.isRanged == false && config.flying2Shooter != null)
                    {
                        animator.runtimeAnimatorController = config.flying2Shooter;
                    }

                    break;
                // Shooter has a single controller, so ranged data changes nothing here.
                case MonsterType.Shooter:
                    animator.runtimeAnimatorController = config.shooter;
                    break;
                case MonsterType.Water:
                    animator.runtimeAnimatorController = config.water;

                    if (!entity.unit.data.isRanged == false && config.waterShooter != null)
                    {
                        animator.runtimeAnimatorController = config.waterShooter;
                    }

                    break;
                case MonsterType.Dragon:
                    animator.runtimeAnimatorController = config.dragon;

                    if (!entity.unit.data.isRanged == false && config.dragonShooter != null)
                    {
                        animator.runtimeAnimatorController = config.dragonShooter;
                    }

                    break;
                case MonsterType.Humanoid:
                    animator.runtimeAnimatorController = config.humanoid;

                    if (entity.unit.data.isRanged && config.humanoidShooter != null)
                    {
                        animator.runtimeAnimatorController = config.humanoidShooter;
                    }
                    break;
            }
        }

        // The override is checked after the switch and for every entity, monster or not, so it
        // wins over any type-based choice.
        if (entity.unit.data.overrideAnimator)
        {
            animator.runtimeAnimatorController = entity.unit.data.animatorOverrideController;
        }
    }

    public void SetScale(float size)
    {
        containerTransform.localScale = new Vector3(size, size, size);
    }

    public void SetSkin(UnitSkinData data)
    {
        skin.ChangeSkin(data);
    }

    #region PoolableMonobehaviour

    /// <summary>
    /// Runs when the pool first creates the instance. It saves the prefab's controller so later
    /// uses can return to it, and keeps the animator off while the unit sits in the pool.
    /// </summary>
    protected internal override void OnCreateInstance()
    {
        cachedAnimatorController = animator.runtimeAnimatorController;
        animator.enabled = false;
    }

    /// <summary>
    /// Undoes whatever the previous use changed: the controller swapped by Initialize, the animator
    /// speed and any tint.
    /// </summary>
    protected internal override void OnGetInstance()
    {
        animator.runtimeAnimatorController = cachedAnimatorController;
        animator.enabled = true;
        animator.speed = 1f;
        tinter.Reset();
    }

    protected internal override void OnReturnInstance()
    {
        // Playing idle at time 0 and then evaluating with Update(0) applies the idle pose right
        // away. The animator is disabled just after, so the pose would not be applied otherwise.
        // Clearing entity makes the event handler's null checks skip any late events.
        animator.Play(Constants.AnimatorHash.IdleState, -1, 0);
        animator.Update(0);
        animator.runtimeAnimatorController = cachedAnimatorController;
        animator.enabled = false;
        entity = null;
    }
    #endregion

    public void FadeIn(float duration)
    {
        // Stopping running coroutines means a new fade replaces one in progress, including its
        // pending destroy.
        StopAllCoroutines();
        StartCoroutine(_Fade(0, 1, duration, false));
    }

    public void FadeOut(float duration, bool destroy)
    {
        StopAllCoroutines();
        StartCoroutine(_Fade(1, 0, duration, destroy));
    }

    /// <summary>
    /// Writes alpha each frame from t, then advances t by elapsed time over duration. For example,
    /// with a duration of 0.5 and frames of 0.1 s, t goes 0, 0.2, ... 1. The value at t = 1 is
    /// written, and then the loop breaks. With a duration of zero or less, t starts at 1, so the
    /// final alpha is written once with no yield.
    /// </summary>
    IEnumerator _Fade(float fromValue, float toValue, float duration, bool destroy)
    {
        Color color = Color.black;

        float elapsed = 0f;
        float t = (duration > 0f) ? 0 : 1;

        while (true)
        {
            color.a = Mathf.Lerp(fromValue, toValue, t);
            for (int i = 0; i < bodyRenderers.Length; ++i)
            {
                bodyRenderers[i].color = color;
            }

            if (shadowRenderer != null)
            {
                shadowRenderer.color = color;
            }

            if (t >= 1.0f)
            {
                break;
            }
            else
            {
                elapsed += Time.deltaTime;
                t = Mathf.Clamp01(elapsed / duration);
            }

            yield return null;
        }

        // Destroy is the inherited pool call, so a fade-out with destroy set hands the unit back
        // to the pool once alpha reaches zero.
        if (destroy)
        {
            Destroy();
        }
    }

    public void SetSortingOrder(int order)
    {
        if (rootSortingGroup != null)
        {
            rootSortingGroup.sortingOrder = order;
        }
    }

    public void SetAnimatorState(int stateNameHash)
    {
        // Layer -1 lets the Animator find the state on any layer, and normalized time 0 restarts
        // it even if it is already playing.
        animator.Play(stateNameHash, -1, 0);
    }

    public void SetAnimatorTrigger(int paramHash)
    {
        animator.SetTrigger(paramHash);
    }

    public void SetAnimatorBool(int paramHash, bool value)
    {
        animator.SetBool(paramHash, value);
    }

    public SpriteRenderer[] GetTintableRenderers()
    {
        return bodyRenderers;
    }
}

/// <summary>
/// Its methods are called by animation events named in the clips. GetComponentInParent is looked up
/// on each call, so the handler needs a Unit or SpriteRendererTinter above it.
/// </summary>
public class UnitAnimationEventHandler : BaseAnimationEventHandler
{
    public Sigtrap.Relays.Relay OnWakeAnimEnd = new Sigtrap.Relays.Relay();
    public event Action OnTeleportOutStart;
    public event Action OnTeleportOutEnd;
    public event Action OnTeleportInStart;
    public event Action OnTeleportInEnd;

    void OnAttackAnimationHit()
    {
    }

    void OnWeaponSwing(int swingNumber)
    {
        // The entity is null while the unit is in the pool, so a swing event that fires then does
        // nothing.
        GameEntity entity = GetComponentInParent<Unit>().entity;
        if (entity != null)
        {
            entity.weapon.value.OnWeaponSwing(entity, swingNumber);
            PlaySound(entity.unit.data.onAttackHitSFX);
        }
    }

    void OnDeathAnimationEnd()
    {
    }

    void OnSwapApplyTint()
    {
        GetComponentInParent<SpriteRendererTinter>().ApplyTint(Color.white, 0.2f, Ease.OutCubic);
    }

    void AnimationEvent_OnWakeAnimEnd()
    {
        OnWakeAnimEnd.Dispatch();
    }

    void AnimationEvent_OnTeleportOutStart()
    {
        if (OnTeleportOutStart != null)
        {
            OnTeleportOutStart();
        }
    }

    void AnimationEvent_OnTeleportOutEnd()
    {
        if (OnTeleportOutEnd != null)
        {
            OnTeleportOutEnd();
        }

        GetComponentInParent<SpriteRendererTinter>().RemoveTint(Color.white, 0.2f, Ease.OutCubic);
    }

    void AnimationEvent_OnTeleportInStart()
    {
        if (OnTeleportInStart != null)
        {
            OnTeleportInStart();
        }
    }

    void AnimationEvent_OnTeleportInEnd()
    {
        if (OnTeleportInEnd != null)
        {
            OnTeleportInEnd();
        }
    }

    /// <summary>
    /// Checks are made in priority order: no position plays nothing, and a ZeroDimension scene
    /// plays only the space sound. In the overworld, a point off the Land layer is water.
    /// Everywhere else, Desert adds a footprint and all other environments use the grassland sound.
    /// </summary>
    void AnimationEvent_Footstep()
    {
        GameEntity entity = GetComponentInParent<Unit>().entity;

        if (!entity.hasPosition)
        {
            return;
        }

        SceneType sceneType = ScriptingUtils.GetCurrentSceneType();
        if (sceneType == SceneType.ZeroDimension)
        {
            PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.spaceFootstep);
            return;
        }

        if (sceneType == SceneType.Overworld && !Physics2DUtility.OverlapPoint(entity.position.value, Constants.LayerMask.Land))
        {
            PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.waterFootstep);
            PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.waterFootstep);
            return;
        }

        CQ2.Environment environment = Contexts.sharedInstance.gameState.environment.value;

        switch (environment)
        {
            case CQ2.Environment.Desert:
                PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.footstep);
                PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.desertFootprint);
                PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.desertFootstep);
                break;
            case CQ2.Environment.Grassland:
            case CQ2.Environment.Tomb:
            default:
                PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.footstep);
                PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.grasslandFootstep);
                break;
        }
    }

    private void PlayFootstepSound(GameEntity self, SoundData soundData)
    {
        // The && parts bind tighter than the || parts. The sound plays for player 0 in single
        // player, for any player-controlled entity in two-player mode, or for any NPC. Monsters
        // get VFX but no step sound.
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer && self.isPlayerControlled && self.playerId.value == 0
            || Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && self.isPlayerControlled
            || self.isNPC)
        PlaySound(soundData);
    }

    private void AnimationEvent_OnDashAttackHit()
    {
        GameEntity entity = GetComponentInParent<Unit>().entity;
        if (entity != null)
        {
            Contexts.sharedInstance.combat.CreateDashAttack(entity);
            PlaySound(entity.unit.data.onAttackHitSFX);
        }
    }

    private void AnimationEvent_OnDashProjectileAttack()
    {
        GameEntity entity = GetComponentInParent<Unit>().entity;
        if (entity != null)
        {
            // Projectile settings come from the weapon equipped on the entity's player character,
            // so this event expects a player character with a weapon.
            EquipmentItemData itemData = ScriptingUtils.GetEquippedItemOnCharacter(entity.playerCharacter.value, EquipmentPartType.Weapon).equipment.itemData;
            Contexts.sharedInstance.game.CreateDashProjectileAttack(entity, itemData.projectileLaunchParams);
            PlaySound(entity.unit.data.onAttackHitSFX);
        }
    }
}

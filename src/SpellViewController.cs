/*
 * Pooled view driving one spell cast. Initialize binds it to a combat spell entity and its caster,
 * fetches a pooled VFX, and subscribes to the VFX's animation events and to the caster's killed,
 * despawned, health and last-spell-used notifications. Execute keeps the view on the caster until
 * the spell is cast, unless it should keep following or has a fixed position of its own. Animation
 * events create spell-cast entities, toggle area triggers and tint the caster. Returning the
 * instance to the pool runs TearDown, which unhooks every listener and destroys the entity and the
 * VFX.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Gardaro.Core;

[Combat]
public class SpellViewController : PoolableMonoBehaviour, IKilledListener, IDespawnedListener, IHealthListener, ILastSpellUsedListener
{
    /// <summary>
    /// Hashed once so each reuse can reset the animator to this state by hash.
    /// </summary>
    static readonly int InactiveState = Animator.StringToHash("Inactive");

    CombatEntity spellEntity;
    GameEntity source;
    VFX vFX;
    List<SpellAreaTrigger> spellAreaTriggerList;
    Collider2D spellCollider;
    SpellAreaEffector spellAreaEffector;
    /// <summary>
    /// Set by the OnSpellCast event, or at Initialize for random spawns, and reset when taken from
    /// the pool; once true, Execute stops following the caster unless toFollowAfterCasted is set.
    /// </summary>
    bool casted;
    bool toFollowAfterCasted;
    bool toCancelUponHit;
    /// <summary>
    /// Latched true by Execute when the caster is hit and cleared only in Initialize; together with
    /// toCancelUponHit it makes the next health notification cancel the spell.
    /// </summary>
    bool isHit;
    /// <summary>
    /// Records a tint still on the caster so TearDown can remove it if the animation never fired
    /// the removal event.
    /// </summary>
    bool casterTintApplied;

    public void Initialize(CombatEntity e)
    {
        spellEntity = e;
        source = e.source.value;
        source.AddKilledListener(this);
        source.AddDespawnedListener(this);
        source.AddHealthListener(this);
        casterTintApplied = false;
        
        // Spells that cancel earlier casts record themselves as the caster's last spell, using Add
        // or Replace depending on whether the component already exists; other views of the same
        // spell data compare against it in OnLastSpellUsed.
        if (spellEntity.spellData.data.toCancelPreviousCast)
        {
            if (!source.hasLastSpellUsed)
            {
                source.AddLastSpellUsed(spellEntity);
            }
            else
            {
                source.ReplaceLastSpellUsed(spellEntity);
            }
            
            source.AddLastSpellUsedListener(this);
        }
        
        isHit = false;
        vFX = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<VFX>(spellEntity.spellData.data.vfx.prefab);
        vFX.animationEventHandler.OnSpellCast.AddListener(OnSpellCast);
        vFX.animationEventHandler.OnSpellCastHit.AddListener(OnSpellCastHit);
        vFX.animationEventHandler.OnSpellStopFollowing.AddListener(OnSpellStopFollowing);
        vFX.animationEventHandler.OnSpellDeactivateTriggers.AddListener(OnSpellDeactivateTriggers);
        vFX.animationEventHandler.OnSpellCasterTintAdded.AddListener(OnSpellCasterTintAdded);
        vFX.animationEventHandler.OnSpellCasterTintRemoved.AddListener(OnSpellCasterTintRemoved);
        // The animator is reset to the start of the Inactive state before the Play trigger so a
        // reused VFX plays its animation from the beginning.
        vFX.animator.Play(InactiveState, -1, 0f);
        vFX.animator.SetTrigger("Play");
        SetAnimationEventsActive(true);

        // A spell entity with its own position is placed there, and Execute then leaves it in
        // place.
        if (e.hasPosition)
        {
            transform.position = e.position.value;
            vFX.transform.position = transform.position;
        }

        spellAreaTriggerList = vFX.spellAreaTriggerList;
        foreach (SpellAreaTrigger areaTrigger in spellAreaTriggerList)
        {
            if (areaTrigger != null)
            {
                areaTrigger.Initialize(spellEntity);
            }
        }
        
        spellCollider = vFX.spellCollider;
        if (spellCollider != null)
        {
            spellAreaEffector = spellCollider.GetComponent<SpellAreaEffector>();
            if(spellAreaEffector != null)
            {
                spellAreaEffector.Init(spellEntity);
            }
        }
        
        vFX.stateBehaviour.StateEnter.AddListener(AddVFXEndListener);
        if (spellEntity.spellData.data.isSpawnPositionRandom)
        {
            // Random spawns count as already cast and appear at a point within randomSpawnRange of
            // the caster; e.g. a range of 3 places the spell up to 3 units away, where it stays
            // unless set to follow.
            casted = true;
            Vector2 randomPos = Random.insideUnitCircle * spellEntity.spellData.data.randomSpawnRange;
            transform.position = source.position.value + new Vector3(randomPos.x, randomPos.y);
            vFX.transform.position = transform.position;
        }
        toFollowAfterCasted = spellEntity.spellData.data.toFollowAfterCasted;
        toCancelUponHit = spellEntity.spellData.data.toCancelUponHit;
    }

    public void Execute()
    {
        // The hit is recorded before the early returns, so cancel-on-hit still works after the
        // spell has stopped following.
        if (source.isHit)
        {
            isHit = true;
        }
        
        // Once cast and not following, nothing moves; a spell with its own position never follows;
        // otherwise both view and VFX track the caster.
        if (casted && !toFollowAfterCasted)
        {
            return;
        }

        if (spellEntity.hasPosition)
        {
            return;
        }
        
        if (source.hasPosition)
        {
            transform.position = source.position.value;
            vFX.transform.position = source.position.value;
        }
    }

    public void TearDown()
    {
        foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
        {
            if (spellAreaTrigger != null)
            {
                spellAreaTrigger.TearDown();
            }
        }
        vFX.animationEventHandler.OnSpellCast.RemoveListener(OnSpellCast);
        vFX.animationEventHandler.OnSpellCastHit.RemoveListener(OnSpellCastHit);
        vFX.animationEventHandler.OnSpellStopFollowing.RemoveListener(OnSpellStopFollowing);
        vFX.animationEventHandler.OnSpellDeactivateTriggers.RemoveListener(OnSpellDeactivateTriggers);
        vFX.animationEventHandler.OnSpellCasterTintAdded.RemoveListener(OnSpellCasterTintAdded);
        vFX.animationEventHandler.OnSpellCasterTintRemoved.RemoveListener(OnSpellCasterTintRemoved);
        vFX.stateBehaviour.StateEnter.RemoveListener(AddVFXEndListener);
        vFX.stateBehaviour.StateExit.RemoveListener(Destroy);
        if (source.hasKilledListener)
        {
            source.RemoveKilledListener(this);
        }

        if (source.hasDespawnedListener)
        {
            source.RemoveDespawnedListener(this);
        }

        if (source.hasHealthListener)
        {
            source.RemoveHealthListener(this);
        }

        if (source.hasLastSpellUsedListener)
        {
            source.RemoveLastSpellUsedListener(this);
            // LastSpellUsed is dropped only once the listener component itself is gone, i.e. when
            // the last subscribed view of this caster tears down.
            if (!source.hasLastSpellUsedListener)
            {
                source.RemoveLastSpellUsed();
            }
        }

        // A tint still applied at teardown, e.g. when the spell is cancelled mid-animation, is
        // removed here so the caster is not left tinted.
        if (casterTintApplied)
        {
            OnSpellCasterTintRemoved();
        }
        // Entity and VFX are destroyed last, after every listener has been detached.
        spellEntity.Destroy();
        vFX.Destroy();
    }

    public void SetAnimationEventsActive(bool active)
    {
        vFX.animator.fireEvents = active;
    }

    void OnSpellCast()
    {
        casted = true;
        
        if (source.isPlayerControlled)
        {
            source.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.monsterSkillCastFlashColor.color, 0.15f);
        }
    }
    
    void OnSpellCastHit()
    {
        // With area triggers, spells that have overtime effects only activate the triggers, while
        // others also create one spell-cast entity per non-null trigger at that trigger's
        // position. Without triggers, a single cast entity uses the VFX's collider at the view's
        // position.
        if (spellAreaTriggerList.Count > 0)
        {
            if (spellEntity.spellData.data.overtimeEffects.Count > 0)
            {
                foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
                {
                    if (spellAreaTrigger != null)
                    {
                        spellAreaTrigger.Activate();
                    }
                }
            }
            else
            {
                foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
                {
                    if (spellAreaTrigger != null)
                    {
                        spellAreaTrigger.Activate();
                        Contexts.sharedInstance.combat.CreateSpellCastEntity(source, spellAreaTrigger.collider, spellEntity.spellData.data, 
                            spellEntity.spellLevel.value, spellEntity.spellCasterStats, spellAreaTrigger.transform.position);
                    }
                }
            }
        }
        else
        {
            Contexts.sharedInstance.combat.CreateSpellCastEntity(source, spellCollider, spellEntity.spellData.data, 
                spellEntity.spellLevel.value, spellEntity.spellCasterStats, transform.position);
        }
    }

    void OnSpellStopFollowing()
    {
        toFollowAfterCasted = false;
    }

    void OnSpellDeactivateTriggers()
    {
        foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
        {
            if (spellAreaTrigger != null)
            {
                spellAreaTrigger.Deactivate();
            }
        }
    }

    void OnSpellCasterTintAdded()
    {
        // Without a caster model the tint is skipped and casterTintApplied stays false, so
        // TearDown will not try to remove it.
        if (!source.hasUnitViewController || source.unitViewController.value.model == null)
        {
            return;
        }

        casterTintApplied = true;
        var tintData = spellEntity.spellData.data.casterTintColor;
        source.unitViewController.value.model.tinter.ApplyTint(tintData, 0f);
    }

    void OnSpellCasterTintRemoved()
    {
        // The flag is cleared before the model check so TearDown does not retry the removal when
        // the caster has no model.
        casterTintApplied = false;
        if (!source.hasUnitViewController || source.unitViewController.value.model == null)
        {
            return;
        }

        var tintData = spellEntity.spellData.data.casterTintColor;
        source.unitViewController.value.model.tinter.RemoveTint(tintData, 0.5f);
    }
    
    protected internal override void OnCreateInstance() { }

    /// <summary>
    /// Only casted is reset on reuse; the other per-cast flags are set in Initialize.
    /// </summary>
    protected internal override void OnGetInstance() { casted = false; }

    /// <summary>
    /// Teardown runs first, then the references are dropped so the pooled object holds no entity,
    /// caster or VFX.
    /// </summary>
    protected internal override void OnReturnInstance()
    {
        TearDown();
        spellEntity = null;
        source = null;
        spellCollider = null;
        vFX = null;
    }
    
    void IKilledListener.OnKilled(GameEntity entity)
    {
        // Spells marked active after death survive the caster's death or despawn; all others end
        // with it.
        if (spellEntity.spellData.data.isActiveAfterDeath)
        {
            return;
        }

        Destroy();
    }

    void IDespawnedListener.OnDespawned(GameEntity entity)
    {
        if (spellEntity.spellData.data.isActiveAfterDeath)
        {
            return;
        }

        Destroy();
    }

    /// <summary>
    /// The end hook is installed in two steps: the first StateEnter swaps this listener for a
    /// StateExit listener, so Destroy runs when that state is exited.
    /// </summary>
    void AddVFXEndListener()
    {
        vFX.stateBehaviour.StateEnter.RemoveListener(AddVFXEndListener);
        vFX.stateBehaviour.StateExit.AddListener(Destroy);
    }

    void IHealthListener.OnHealth(GameEntity entity, int value)
    {
        // Cancels only after the caster has been hit since Initialize and the spell cancels on
        // hit; any health notification after that triggers it.
        if (isHit && toCancelUponHit)
        {
            Destroy();
            return;
        }
    }

    void ILastSpellUsedListener.OnLastSpellUsed(GameEntity entity, CombatEntity spellEntity)
    {
        // The parameter shadows the field, so this.spellEntity is the view's own spell; it ignores
        // its own notification and those for other spell data, so a newer cast of the same spell
        // by this caster ends this one.
        if (ReferenceEquals(spellEntity, this.spellEntity) || this.spellEntity.spellData.data != spellEntity.spellData.data)
        {
            return;
        }

        Destroy();
    }
}

/*
 * Runs a spike trap that damages units standing in its trigger while it is live. Setup resets the
 * collider, timer and live state. DoUpdate, called from outside, deals damage each tick and then
 * advances either the touch-activation countdown or a timed cycle through durations. Trigger enter
 * and exit keep triggeringEntities current; for touch traps they also count activators, record
 * which player slot activated it and subscribe to deaths, so a killed unit is handled as if it
 * left.
 */
using System.Collections.Generic;
using UnityEngine;
using Gardaro.Core;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;

public class SpikeTrapBehaviour : PoolableMonoBehaviour, IKilledListener
{
    /// <summary>
    /// Seconds per phase; each entry toggles the live state, and wrapping to the start returns to
    /// startLive.
    /// </summary>
    public List<float> durations = new List<float>();
    [HideInInspector] public bool isLive;
    /// <summary>
    /// Units inside the trigger; each is damaged per tick while live unless it carries the spiked
    /// cooldown flag.
    /// </summary>
    public List<GameEntity> triggeringEntities = new List<GameEntity>();
    public bool activateOnTouch;
    /// <summary>
    /// Seconds a touch trap stays live once no activator is inside; zero makes it permanently live
    /// by setting alwaysLive.
    /// </summary>
    public float hideDelay;
    [Tooltip("Set if trap is always live and active")]
    public bool alwaysLive;
    bool liveDesired;
    bool activated;
    public bool startLive;
    public float damageInterval;
    [HideInInspector] public GameEntity source;

    float timeElapsed;
    int durationIndex;
    float targetDuration;
    public int touchActivators;
    Vector3 cachedScale;
	
    [SerializeField] Collider2D collider;
    [SerializeField] RendererVisibility rendererVisibility;// only play sound when we're visible
	[SerializeField] Animation animation;
	[SerializeField] SpriteRenderer trap;
	[SerializeField] SpriteRenderer[] spikes;
	[SerializeField] AnimationClip spikesAppearClip;
	[SerializeField] AnimationClip spikesDisappearClip;
	[SerializeField] AnimationClip trapWarningClip;
    [SerializeField] Transform[] spikePositions;

    
    // only used for activation by touch
    bool p1Activated;
    bool p2Activated;


	/// <summary>
	/// An empty durations list disables this component instead of setting a target duration.
	/// </summary>
	public void Setup()
	{
		collider.enabled = true;
		timeElapsed = 0;

        if (alwaysLive)
        {
            isLive = true;
            ShowSpikes();
        }
        else
        {
            isLive = startLive;

            if (startLive)
            {
                ShowSpikes();
            }
            else
            {
                HideSpikes();
            }
             
            durationIndex = 0;

            if (durations.Count > 0)
                targetDuration = durations[durationIndex];
            else
                this.enabled = false;
        }
    }

    public void DoUpdate()
    {
        if (isLive)
        {
            // Apply damage to all triggering entities
            foreach (var e in triggeringEntities)
            {
                if (e.unitFlags.value.HasUnitFlag(UnitFlags.CannotBeSpiked))
                    continue;

                DoDamageToTarget(e);

                // Flags the unit against spiking for damageInterval seconds, so a unit standing
                // still is hit once per interval rather than every tick.
                Contexts.sharedInstance.game.CreateTimedSetUnitFlagCommand(e, UnitFlags.CannotBeSpiked, damageInterval);
            }
        }
		
        if (alwaysLive)
            return;

        if (activateOnTouch)
        {
            // Counts down only while live with no activator inside; an activator stepping back in
            // pauses the count without resetting timeElapsed.
            if (isLive && !activated)
            {
                
                if (hideDelay == 0f)
                {
                    // Zero hideDelay makes the trap live for good, since alwaysLive returns before
                    // any later cycling.
                    alwaysLive = true;
                }
                else
                {
                    timeElapsed += Time.deltaTime;

                    if (timeElapsed >= hideDelay)
                    {
                        HideSpikes();
                        timeElapsed = 0f;
                    }
                }
            }
        }
        else
        {

            timeElapsed += Time.deltaTime;

            if (timeElapsed >= targetDuration)
            {
                // Subtracting carries leftover time into the next phase; with durations 2 and 3,
                // an elapsed 2.1 leaves 0.1 toward the 3-second phase.
                timeElapsed -= targetDuration;
                durationIndex++;

                if (durationIndex >= durations.Count)
                {
                    durationIndex = 0;
                    liveDesired = startLive;
                }
                else
                {
                    liveDesired = !isLive;
                }
                targetDuration = durations[durationIndex];

                // Nothing to play when the wanted state already holds, as on a wrap whose last
                // phase already matched startLive.
                if (liveDesired == isLive) 
                    return;

                if (liveDesired == true)
                {
                    // Going live only plays the warning clip; isLive is not set here, so the trap
                    // deals no damage until ShowSpikes runs.
                    ShowWarning();
                }
                else
                {
                    HideSpikes();
                }
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        var go = other.gameObject;
        var target = UnboxTarget(go);

        if (target == null) return;

        ProcessEntityEntry(target);
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        var go = other.gameObject;
        var target = UnboxTarget(go);

        if (target == null) return;

        ProcessEntityExit(target);
    }

    GameEntity UnboxTarget(GameObject target)
    {
        return target.GetComponentInParent<UnitViewController>().entity;
    }

    public void ShowWarning()
    {
        PlayAnimationClip(trapWarningClip); 
    }

    public void ShowSpikes()
    {
        isLive = true;
        PlayAnimationClip(spikesAppearClip);

        if (rendererVisibility.isVisible)
        {
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.spikeTrapActivate);
        }
    }

    public void HideSpikes()
    {
        isLive = false;
        PlayAnimationClip(spikesDisappearClip);
    }

    /// <summary>
    /// Deals a share of maximum health as neutral physical damage from source, skipping AI players,
    /// killed, flagged or constrained units, and players outside world input.
    /// </summary>
    void DoDamageToTarget(GameEntity target)
    {
        if (target.isAIPlayer) return;
        if (target.isKilled || target.unitFlags.value.HasUnitFlag(UnitFlags.CannotTakeDamage)) return;
        if (target.unit.data.unitConstraints.HasUnitConstraint(UnitConstraints.CannotBeSpiked)) return;

        // If target is player and is not walking around (like walking in the shop, in a cutscene, etc)
        if (target.isPlayerControlled && Contexts.sharedInstance.input.inputState.value != InputState.World) return;

        var spikeSettings = Contexts.sharedInstance.config.gameConfig.value.globalSpikeTrapSettings;
        var percentage = (target.isPlayerControlled) ? spikeSettings.percentageDamageToPlayer : spikeSettings.percentageDamageToEnemy;

        var targetHP = target.GetMaxHealth();

        // Scale enemy health in coop
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && target.isMonster)
        {
            // In two-player mode monster health is scaled and rounded up first; 101 HP with a 1.5
            // modifier gives 152.
            targetHP = (int) Mathf.CeilToInt(targetHP * Contexts.sharedInstance.config.gameConfig.value.coopHealthModifier);
        }

        var percentageDamage = Formula.CalculatePercentageDamage(
                targetHP,
                target.GetMaxDefence(),
                percentage
            );
        
        Contexts.sharedInstance.combat.CreateDamage(source, target, percentageDamage, DamageType.Neutral, ElementalType.Physical);

        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterHit);
    }

    /// <summary>
    /// Places the trap sprite slightly forward on z, tints it black, and turns each spike to the
    /// camera's angles with a y-based sorting order; spikePositions needs at least as many entries
    /// as spikes.
    /// </summary>
    public void InitializeSpikes()
    {
        trap.transform.localPosition = new Vector3(0,0,-0.07f);
        trap.color = new Color(0, 0, 0, 1);
        for (int i = 0; i < spikes.Length; i++)
        {
            spikePositions[i].transform.rotation = Quaternion.Euler(Vector3.zero);
            var spike = spikes[i];
            spike.transform.localRotation = Quaternion.Euler(ProCamera2D.Instance.GameCamera.transform.localEulerAngles);
            spike.sortingOrder = Formula.GetSortingOrder(spike.transform.position.y);
        }
    }

    #region PoolableMonoBehaviour
    protected internal override void OnCreateInstance()
    {
        cachedScale = this.transform.localScale;
    }

    protected internal override void OnGetInstance()
    {
    }

    /// <summary>
    /// Drops live state and disables the collider while pooled; Setup turns the collider back on.
    /// </summary>
    protected internal override void OnReturnInstance()
    {
        isLive = false;
        collider.enabled = false;
        this.transform.localScale = cachedScale;
    }
    #endregion

    #region Activation logic
    bool IsActivationEntity(GameEntity target)
    {
        return !target.isMonster && !target.isAIPlayer;
    }

    /// <summary>
    /// Covers a unit that entered as an activator but no longer counts as one; player id 0 reads
    /// p1Activated, any other id p2Activated.
    /// </summary>
    bool WasActivationEntity(GameEntity target)
    {
        if (!target.hasPlayerId)
            return false;

        if (target.playerId.value == 0)
            return p1Activated;
        else
            return p2Activated;
    }
    #endregion

    #region IKilledListener
    /// <summary>
    /// A unit killed inside the trigger is treated as leaving, so it stops taking damage and stops
    /// holding the trap active.
    /// </summary>
    void IKilledListener.OnKilled(GameEntity entity)
    {
        ProcessEntityExit(entity);
    }

    void ProcessEntityExit(GameEntity entity)
    {
        if (activateOnTouch)
        {
            if (IsActivationEntity(entity) || WasActivationEntity(entity))
            {
                if (entity.hasKilledListener && entity.killedListener.value.Contains(this))
                {
                    touchActivators--;
                    entity.RemoveKilledListener(this);
                    UpdateActivatingEntites(entity, false);
                }
            }

            if (touchActivators == 0)
            {
                activated = false;
            }
        }

        triggeringEntities.Remove(entity);
    }

    void ProcessEntityEntry(GameEntity entity)
    {
        if (activateOnTouch)
        {
            var canActivate = IsActivationEntity(entity);

            // The first activator plays the warning if the trap is not live yet; later ones only
            // add to touchActivators.
            if (!activated && canActivate)
            {
                if (!isLive)
                    ShowWarning();
                UpdateActivatingEntites(entity, true);
            }

            if (canActivate)
            {
                touchActivators++;
                entity.AddKilledListener(this);
            }
        }

        triggeringEntities.Add(entity);
    }

    void PlayAnimationClip(AnimationClip clip)
    {
        animation.clip = clip;
        animation.Play(PlayMode.StopAll);
    }

    void UpdateActivatingEntites(GameEntity entity, bool activate)
    {
        // Id 0 is the first slot and any other id the second; activated stays true while either
        // slot is set.
        if (entity.playerId.value == 0)
            p1Activated = activate;
        else
            p2Activated = activate;

        activated = p1Activated || p2Activated;    
    }
    #endregion
}

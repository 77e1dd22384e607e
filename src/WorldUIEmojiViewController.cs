/*
 * Plays an emoji sprite animation and can follow a game entity's position each Update.
 * `PlayAnimation` adds a one-time callback to a relay and schedules its dispatch with `Invoke`
 * after the clip's length. `StopAnimation` and the return hook both cancel that invoke and clear
 * the relay. Because of that, no callback fires after a stop or on a reused instance.
 */
using UnityEngine;
using DG.Tweening;
using Entitas;
using System;
using Gardaro.Core;
using Sigtrap.Relays;

public class WorldUIEmojiViewController : PoolableMonoBehaviour
{
	[SerializeField] SpriteRenderer emoji;
    [SerializeField] Animation animation;

    private Relay OnAnimationEnd = new Relay();
    private GameEntity trackedEntity;

    private void Update()
    {
        // With no tracked entity the emoji stays wherever it was placed.
        if (trackedEntity != null)
        {
            transform.position = trackedEntity.position.value;
        }
    }

    protected internal override void OnCreateInstance()
    {
        animation.Stop();
        animation.enabled = false;
        enabled = false;
    }

    protected internal override void OnGetInstance()
    {
        animation.enabled = true;
        animation.Stop();
        enabled = true;
    }

    protected internal override void OnReturnInstance()
    {
        OnAnimationEnd.RemoveAll();
        CancelInvoke(nameof(AnimationEvent_OnAnimationEnd));
        animation.Stop();
        animation.enabled = false;
        trackedEntity = null;
        enabled = false;
    }

    public void PlayAnimation(AnimationClip animationClip, Action onComplete)
    {
        OnAnimationEnd.AddOnce(onComplete);
        animation.AddClip(animationClip, animationClip.name);
        animation.Play(animationClip.name);
        // The end is found by a timer set to the clip length in seconds, not by an animation
        // event; `Invoke` follows scaled time.
        Invoke(nameof(AnimationEvent_OnAnimationEnd), animationClip.length);
    }
    /// <summary>
    /// Loops with no completion callback and no timer, so only `StopAnimation` or a return ends it.
    /// </summary>
    public void PlayAnimationLoop(AnimationClip animationClip)
    {
        animation.AddClip(animationClip, animationClip.name);
        animation.Play(animationClip.name);
    }

    public void TrackGameEntity(GameEntity entity)
    {
        trackedEntity = entity;
    }

    public void StopAnimation()
    {
        OnAnimationEnd.RemoveAll();
        CancelInvoke(nameof(AnimationEvent_OnAnimationEnd));
        animation.Stop();
    }

    void AnimationEvent_OnAnimationEnd()
    {
        OnAnimationEnd.Dispatch();
    }
}

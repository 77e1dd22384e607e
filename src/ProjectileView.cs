/*
 * Pooled visual part of a projectile: sprite, shadow, trail and skin under a sorting group. On
 * creation it caches the sprite's scale. Each time it is taken from the pool it restores that
 * scale and starts an endless yoyo scale tween. On return it clears the trail and stops the tween.
 */
using UnityEngine;
using Gardaro.Framework;
using Gardaro.Core;
using Entitas;
using TMPro;
using DG.Tweening;
using Rewired;
using Rewired.ControllerExtensions;
using ConditionalExpression;
using CQ2;

[Game]
public class ProjectileView : PoolableMonoBehaviour
{
    [SerializeField] private Ease ease = Ease.InOutSine;
    [SerializeField] private float animationScale;
    [SerializeField] private float animationDuration;
    
    private Vector3 cachedProjectileScale;
    
    // Use this for initialization
    public void Initialize()
    {
        // Clears trail points left from the previous pooled use before enabling the trail;
        // ProjectileViewController then sets enabled according to the owner.
        trailRenderer.Clear();
        trailRenderer.enabled = true;
    }
    
    public UnityEngine.Rendering.SortingGroup sortingGroup;
    public Transform containerTransform;
    public Transform projectileAndTrailTransform;
    public Transform shadowTransform;
    public SpriteRenderer projectile;
    public TrailRenderer trailRenderer;
    public SkinnedProjectile_Basic skin;
    
    #region - PoolObject -
    protected override internal void OnCreateInstance()
    {
        trailRenderer.Clear();
        trailRenderer.enabled = false;
        cachedProjectileScale = projectile.transform.localScale;
    }

    protected internal override void OnGetInstance()
    {
        projectileAndTrailTransform.localScale = Vector3.one;
        shadowTransform.localScale = Vector3.one;
        
        projectile.transform.localScale = cachedProjectileScale;
        // Kills any tween left on the reused transform before starting a new one, so tweens do not
        // stack.
        projectile.transform.DOKill();
        projectile.transform
            .DOScale(animationScale * cachedProjectileScale, animationDuration)
            .SetEase(ease)
            .SetLoops(-1, LoopType.Yoyo);
    }

    protected internal override void OnReturnInstance()
    {
        trailRenderer.Clear();
        trailRenderer.enabled = false;
        projectile.transform.DOKill();
    }
    #endregion
}

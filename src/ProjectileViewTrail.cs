/*
 * Pooled holder for a trail sprite's sorting group, transforms, renderer, skin and a velocity
 * value. Of its pool hooks, only OnGetInstance does anything: it resets the sprite transform's
 * scale to one.
 */
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using Gardaro.Framework;
using Gardaro.Core;

[Game]
public class ProjectileViewTrail : PoolableMonoBehaviour
{
    public UnityEngine.Rendering.SortingGroup sortingGroup;
    public Transform containerTransform;
    public Transform projectileTransform;
    public SpriteRenderer spriteRenderer;
    public SkinnedProjectile_Basic skin;
    public Vector3 velocity;
    
    // Use this for initialization
    public void Initialize()
    {
    }
    
    #region - PoolObject -
    protected override internal void OnCreateInstance()
    {
    }

    protected internal override void OnGetInstance()
    {
        projectileTransform.localScale = Vector3.one;
    }

    protected internal override void OnReturnInstance()
    {
    }
    #endregion
}

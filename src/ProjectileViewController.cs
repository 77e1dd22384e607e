/*
 * Pooled physics body that carries a projectile entity in the scene and owns its pooled
 * ProjectileView. Initialize binds the entity, fetches and skins the view, places the body at the
 * launch point and subscribes to the entity's active state. Execute keeps the view on the body and
 * sorts it by y position, and the trigger handler turns contacts into hits. Returning the body to
 * the pool also returns the view and clears both references, so Initialize must run again before
 * reuse.
 */
using Entitas;
using UnityEngine;
using Gardaro.Framework;
using Gardaro.Core;
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;

[Game]
public class ProjectileViewController : PoolableMonoBehaviour, IGameActiveListener
{
    public Rigidbody2D          rb;
    
    public CircleCollider2D     collider;

    private ProjectileView      view;
    private GameEntity          entity;

    private float projectileHeight;

    public void Initialize(GameEntity entity, Vector3 launchPosition)
    {
        this.entity         = entity;

        // Create a new view from the ProjectilePool
        view                = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<ProjectileView>();
        view.Initialize();
        
        // Set skin data
        view.skin.SetSkin(entity.projectileLaunchParams.value.projectileSkinData);
        
        // Set Trail state
        view.trailRenderer.enabled  = entity.hasOwner && entity.owner.value.isPlayerControlled;
        // Trail colors always come from the skin's player colors; only the enabled flag depends on
        // a player-controlled owner.
        view.trailRenderer.startColor = entity.projectileLaunchParams.value.projectileSkinData.playerTrailColor;
        view.trailRenderer.endColor = entity.projectileLaunchParams.value.projectileSkinData.playerTrailEndColor;
        
        // Align the view on the layer
        gameObject.layer    = Constants.Layer.Projectile;

        // Set the position to the passed in launch positon
        transform.position  = new Vector3(launchPosition.x, launchPosition.y, 0);
        // Launch z becomes a height: the body sits at z 0 while the sprite and trail are raised by
        // |z|, so a launch z of -2 draws them 2 units up and places hit effects at z -2.
        projectileHeight    = Mathf.Abs(launchPosition.z);
        
        // Set the rotation of the container to face the camera
        view.containerTransform.localRotation = ProCamera2D.Instance.GameCamera.transform.rotation;
        view.projectileAndTrailTransform.localPosition = new Vector3(0, projectileHeight, 0);
        
        // Listen for changes to the entity's ActiveComponent
        entity.AddGameActiveListener(this);
        
        // Ensure the view is activated correctly
        OnActive(entity);
    }

    public void TearDown()
    {
        entity = null;
        view = null;
    }

    public void Execute()
    {
        Vector3 pos = transform.position;
        // The view comes from the pool and is not parented here, so its position is copied from
        // the body on each call.
        view.transform.position = pos;
        view.sortingGroup.sortingOrder = Formula.GetSortingOrder(pos.y);
        view.projectileAndTrailTransform.localScale = view.shadowTransform.localScale = transform.localScale;
    }

    #region - PoolObject -
    protected override internal void OnCreateInstance()
    {
        rb.simulated        = false;
        collider.enabled    = false;
    }

    protected internal override void OnGetInstance()
    {
        rb.simulated        = true;
        collider.enabled    = false; // later activated on Launching
        transform.localScale = Vector3.one;
    }

    protected internal override void OnReturnInstance()
    {
        rb.simulated        = false;
        collider.enabled    = false;

        // Return to the ProjectilePool
        view.Destroy();

        // Runs after the view is returned, dropping references so the pooled controller holds no
        // stale entity.
        TearDown();
    }
    #endregion

    #region - Events -
    void OnTriggerEnter2D(Collider2D collision)
    {
        var collidedObject = collision.gameObject.GetComponentInParent<UnitViewController>();
        if (collidedObject != null)
        {
            // A unit counts only when the entity's unit-type filter includes its kind: Player for
            // player-controlled units, Monster for monsters.
            bool valid = (Utils.HasUnitTypeFilter(entity.unitTypeFilter.value, UnitTypes.Player) && collidedObject.entity.isPlayerControlled) ||
                         (Utils.HasUnitTypeFilter(entity.unitTypeFilter.value, UnitTypes.Monster) && collidedObject.entity.isMonster);
 
            GameConfigData gameConfig       = Contexts.sharedInstance.config.gameConfig.value;
            // AI players dodge with probability companionAttackAvoidance: at 0.25, about one hit
            // in four is skipped.
            if (collidedObject.entity.isAIPlayer && UnityEngine.Random.value < gameConfig.companionAttackAvoidance)
            {
                // AI ignore player's attacks
                valid = false;
            }
            // Ownerless projectiles never hit AI players.
            if (!entity.hasOwner && collidedObject.entity.isAIPlayer)
            {
                valid = false;
            }
            
            // Rejected units get no effect at all, and arrivedAtTarget stays false.
            if (valid)
            {
                // Spawn hit VFX at the vertical position from the ground of the projectile
                Vector3 hitPosition = transform.position;
                hitPosition.z = -projectileHeight;
                Contexts.sharedInstance.game.CreateVFX(entity.projectileLaunchParams.value.projectileSkinData.vfxOnHit, hitPosition);
	            Contexts.sharedInstance.combat.CreateProjectileHit(entity, collidedObject.entity);
	            entity.projectileState.arrivedAtTarget = true;
            }
        }
        else
        {
            // Spawn hit VFX at the vertical position from the ground of the projectile
            Vector3 hitPosition = transform.position;
            hitPosition.z = -projectileHeight;
            Contexts.sharedInstance.game.CreateVFX(entity.projectileLaunchParams.value.projectileSkinData.vfxOnHit, hitPosition);

            // play hit obstacle sound effect
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.projectileHitObstacle);

            // Any collider without a UnitViewController parent counts as an obstacle and gets
            // effect, sound and arrival, with no unit-filter check.
            entity.projectileState.arrivedAtTarget = true;
        }
    }
    #endregion

    #region - IGameActiveListener -
    public void OnActive(GameEntity entity)
    {
        // Collider state follows the entity's active flag; OnGetInstance leaves the collider off
        // until this runs.
        collider.enabled    = entity.isActive;
    }
    #endregion
}

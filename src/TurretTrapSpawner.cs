/*
 * Spawns a pooled turret view when enabled and fires projectiles on a fixed interval. OnEnable
 * picks the ruins or tomb settings from the game config, places the view here with a y-based
 * sorting order, and may delay the first shot. Update counts down only while the game is unpaused
 * and no scene exit has started, then launches a projectile along the rotation angle. Disabling
 * destroys the view.
 */
using UnityEngine;
using CatQuest;

[ExecuteInEditMode]
public class TurretTrapSpawner : MonoBehaviour
{
	public TurretTrapType turretTrapType;
    public float rotation;
    public float distance;
    public float speed;
    public float interval;
    public bool startLive = true;

    /// <summary>
    /// Seconds until the next shot; zero or less fires on the next counted Update.
    /// </summary>
    public float remainingTime;
    public TurretViewController viewController;
    GameObject previewObject;

    /// <summary>
    /// Unit vector at rotation degrees counter-clockwise from +x; 90 gives (0, 1, 0).
    /// </summary>
    public Vector3 direction
    {
        get {
            return Quaternion.Euler(0.0f, 0.0f, this.rotation) * Vector3.right;
        }
    }

    CatQuest.Data.VFXData vfxOnShoot;
    ProjectileLaunchParams projectileLaunchParams;
    CatQuest.Data.SoundData sfxOnShoot;

    void OnEnable()
    {
        var gameConfig = Contexts.sharedInstance.config.gameConfig.value;
        // Any type other than Ruins uses the tomb settings.
        var prefab = turretTrapType == TurretTrapType.Ruins
                                     ? gameConfig.globalTurretSettings.ruinsTurretSettings.prefab
                                     : gameConfig.globalTurretSettings.tombTurretSettings.prefab;
        vfxOnShoot = turretTrapType == TurretTrapType.Ruins
                     ? gameConfig.globalTurretSettings.ruinsTurretSettings.vfxOnShoot
                     : gameConfig.globalTurretSettings.tombTurretSettings.vfxOnShoot;
        projectileLaunchParams = turretTrapType == TurretTrapType.Ruins
                                 ? gameConfig.globalTurretSettings.ruinsTurretSettings.projectileLaunchParams
                                 : gameConfig.globalTurretSettings.tombTurretSettings.projectileLaunchParams;
        sfxOnShoot = turretTrapType == TurretTrapType.Ruins
                     ? gameConfig.globalTurretSettings.ruinsTurretSettings.sfxOnShoot
                     : gameConfig.globalTurretSettings.tombTurretSettings.sfxOnShoot;
        
        viewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<TurretViewController>(prefab);
        viewController.transform.position = this.transform.position;
        viewController.transform.localScale = this.transform.localScale;
        viewController.sortingGroup.sortingOrder = Formula.GetSortingOrder(this.transform.position.y);

        // Live turrets keep their current remainingTime, which starts at zero, so they fire on the
        // first counted Update.
        if (!startLive)
            remainingTime = interval;
    }

    void OnDisable()
    {
        if (this.viewController != null)
        {
            var controller = viewController.GetComponent<TurretViewController>();
            controller.Destroy();
            this.viewController = null;
        }
    }

    void Update()
    {
        if(Contexts.sharedInstance.gameState.pause.flags != PauseFlags.None
            || Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted)
            return;

        if (remainingTime <= 0.0f)
        {
            // Reset before launching and decremented below, so the next shot comes one interval
            // later and any overshoot is dropped.
            remainingTime = interval;
            var launchPosition = this.transform.position;
            // Keeps this turret's x and y but takes z from the view's launch point.
            launchPosition.z = viewController.projectileLaunchPoint.position.z;

			// Ruins turrets shoot ice, other types physical.
			var elementalType = turretTrapType == TurretTrapType.Ruins ? ElementalType.Ice : ElementalType.Physical;

			// Aims at a point distance units along direction; rotation 0 and distance 4 target
			// four units right of the turret.
			Contexts.sharedInstance.game.CreateTurretProjectile(
                projectileLaunchParams,
                launchPosition,
                this.transform.position + direction * distance,
                speed,
                Contexts.sharedInstance.config.gameConfig.value.globalTurretSettings.percentageDamageToPlayer,
                Contexts.sharedInstance.config.gameConfig.value.globalTurretSettings.percentageDamageToEnemy,
				elementalType);

            if (vfxOnShoot != null)
            {
                Contexts.sharedInstance.game.CreateVFX(vfxOnShoot, launchPosition);
            }

            // Sound plays only while the turret view is visible; the effect spawns either way.
            if (sfxOnShoot != null && viewController.rendererVisibility.isVisible)
            {
                
                Contexts.sharedInstance.audio.CreatePositionalSFX(sfxOnShoot, this.transform.position);
            }
        }

        remainingTime -= Time.deltaTime;
    }
}

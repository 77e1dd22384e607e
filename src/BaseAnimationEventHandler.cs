/*
 * Unity component whose protected helpers let animation events play sounds and visual effects,
 * shake the camera, and set or clear flags on the owning unit's entity.
 */
using UnityEngine;

public class BaseAnimationEventHandler : MonoBehaviour {

	/// <summary>
	/// A null sound is skipped, so an event can leave its sound slot empty.
	/// </summary>
	protected void PlaySound(CatQuest.Data.SoundData sound) {
		if (sound != null) {
			Contexts.sharedInstance.audio.CreateSFX(sound);
		}
	}

	protected void PlayVFX(CatQuest.Data.VFXData vfx) {
		if (vfx != null) {
			// The effect is spawned at this handler's transform position.
			Contexts.sharedInstance.game.CreateVFX(vfx, transform.position);
		}
	}

	protected void PlayVFXSFX(VFXSFXData data) {
		PlayVFX(data.vfx);
		PlaySound(data.sfx);
	}

	protected void SetFlag(UnitFlags flags) {
		// Finds the Unit on the Animator's GameObject or its parents, then reads and rewrites that
		// entity's unitFlags value.
		var entity = GetComponent<Animator>().GetComponentInParent<Unit>().entity;
		entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, flags);
	}

	protected void UnsetFlag(UnitFlags flags) {
		var entity = GetComponent<Animator>().GetComponentInParent<Unit>().entity;
		entity.unitFlags.value = Utils.UnsetUnitFlag(entity.unitFlags.value, flags);
	}

	protected void ShakeCamera(int intensityLevel) {
		// Only levels 1, 2 and 3 map to the configured light, medium and strong shakes; any other
		// value does nothing.
		switch (intensityLevel) {
			case 1:
				Contexts.sharedInstance.framework.CreateCameraShakeCommand(Contexts.sharedInstance.config.gameConfig.value.lightCameraShake);
				break;
			case 2:
				Contexts.sharedInstance.framework.CreateCameraShakeCommand(Contexts.sharedInstance.config.gameConfig.value.mediumCameraShake);
				break;
			case 3:
				Contexts.sharedInstance.framework.CreateCameraShakeCommand(Contexts.sharedInstance.config.gameConfig.value.strongCameraShake);
				break;
		}
	}
}

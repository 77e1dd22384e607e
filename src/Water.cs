/*
 * Shows the water and its light only when the water graphics setting is 1, and hides both on
 * enable when the setting is 0.
 */
using UnityEngine;

public class Water : MonoBehaviour {
	[SerializeField] GameObject water;
	[SerializeField] GameObject light;

	void OnEnable() {
		if (Contexts.sharedInstance.config.graphicsSettings.value.water == 0) {
			SetActive(false);
		}
	}

	public void SetActive(bool active) {
		active &= Contexts.sharedInstance.config.graphicsSettings.value.water == 1;
		water.SetActive(active);
		light.SetActive(active);
	}
}

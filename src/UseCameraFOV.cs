/*
 * On enable, copies the main camera's field of view onto this object's camera.
 */
using UnityEngine;

public class UseCameraFOV : MonoBehaviour {
	void OnEnable() {
		GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
	}
}

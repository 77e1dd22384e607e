/*
 * On enable, gives each listed transform the game camera's local rotation on the chosen axes, with
 * the other axes set to zero.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class UseCameraRotation : MonoBehaviour {
	public bool x;
	public bool y;
	public bool z;

	public Transform[] transforms;

	void OnEnable() {
		var cameraRotation = ProCamera2D.Instance.GameCamera.transform.localEulerAngles;
		for (int i = 0; i < transforms.Length; i++) {
			// For example, with only z ticked and a camera at (10, 0, 45), each transform gets (0,
			// 0, 45).
			transforms[i].localEulerAngles = new Vector3(x ? cameraRotation.x : 0, y ? cameraRotation.y : 0, z ? cameraRotation.z : 0);
		}
	}
}

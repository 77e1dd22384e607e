using UnityEngine;

public class SpinCube : MonoBehaviour
{

	public float speed = 10.0f;

	// Update is called once per frame
	void Update () {
		// Degrees per second about the local up axis; 10 gives one turn every 36 seconds.
		transform.Rotate (Vector3.up, speed * Time.deltaTime);
	}
}

using UnityEngine;

public class WaterPlane : MonoBehaviour {
	[SerializeField] float scrollSpeed;
	[SerializeField] Renderer renderer;

	// Update is called once per frame
	void Update () {
		// The offset grows with Time.time, so scrolling never resets. Reading renderer.material
		// gives this renderer its own material instance.
		float offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}

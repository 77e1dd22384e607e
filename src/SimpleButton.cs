using UnityEngine;

/// <summary>
/// Holds an actionId that no code here reads.
/// </summary>
public class SimpleButton : MonoBehaviour {

	int actionId;

	// Update is called once per frame
	void Update () {
		
	}
}

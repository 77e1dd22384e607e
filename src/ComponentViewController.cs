/*
 * Lets subclasses switch every Animator in a serialized array on or off together; initializing
 * leaves them off, and a null or empty array is ignored.
 */
using UnityEngine;

public class ComponentViewController : MonoBehaviour
{
	[SerializeField]
	private Animator[] components;

    protected void InitializeComponents()
    {
        ToggleComponents(false);
    }

	protected void DisableComponents() {
		ToggleComponents(false);
	}

	protected void EnableComponents() {
		ToggleComponents(true);
	}

	private void ToggleComponents(bool enabled) {
		if (components != null && components.Length > 0) {
			foreach(Animator component in components) {
                component.enabled = enabled;
			}
		}
	}
}

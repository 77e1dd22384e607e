/*
 * Shows the Apple credits group only when running on iOS, macOS or tvOS; CreditsViewController
 * calls Initialize once from Awake.
 */
using UnityEngine;

public class CreditsContentViewController : MonoBehaviour
{
    [SerializeField]
    private GameObject appleGroup;

    public void Initialize()
    {
        bool isAppleActive = 
            Contexts.sharedInstance.config.platform.value == Platform.iOS ||
            Contexts.sharedInstance.config.platform.value == Platform.MacOS ||
            Contexts.sharedInstance.config.platform.value == Platform.tvOS;
        appleGroup.SetActive(isAppleActive);
    }
}

/*
 * Scales its object by a per-category factor from the camera preset's UI scales. Awake caches the
 * authored scale, and Start multiplies it once, so later changes to the screen or the preset are
 * not applied.
 */
using CatQuest;
using CatQuest.Data;
using UnityEngine;

public class UseUIScale : MonoBehaviour
{
    Vector3 cachedLocalScale;
    public ScaleOption option;
    
    [System.Serializable]
    public enum ScaleOption
    {
        None,
        SkillUI,
        PlayerHUD,
        WorldButton,
        InventoryButton,
        Menus,
        Panels,
        Keyart,
        DialogPanel
    };

    void Awake()
    {
        cachedLocalScale = transform.localScale;
    }

    private void Start()
    {
        // Multiplies the cached scale, not the current one.
        transform.localScale = cachedLocalScale * GetUIScale();
    }
    
    private float GetUIScale()
    {
        CameraPreset.UIScale uiScales = Contexts.sharedInstance.config.cameraPreset.value.uiScales;
        // Width over height, e.g. 1920×1080 gives about 1.78.
        float aspectRatio = (float)Screen.width / Screen.height;

        switch (option)
        {
            case ScaleOption.SkillUI:
                // Screens at 2.1 or wider keep skill UI at scale 1, e.g. 2560×1080 gives about
                // 2.37.
                if (aspectRatio >= 2.1f)
                    return 1;
                return uiScales.skillUI;
            case ScaleOption.PlayerHUD:
                return uiScales.playerHUD;
            case ScaleOption.WorldButton:
                return uiScales.worldButton;
            case ScaleOption.InventoryButton:
                return uiScales.inventoryButton;
            case ScaleOption.Menus:
                return uiScales.menus;
            case ScaleOption.Panels:
                return uiScales.panels;
            case ScaleOption.Keyart:
                return uiScales.keyart;
            case ScaleOption.DialogPanel:
                return uiScales.dialogPanel;
        }

        // None and any unlisted option keep scale 1.
        return 1;
    }
}

/*
 * Stands for one slot on the controller-select screen: it stores which kind of device the slot
 * holds and redraws its controller image from that. SetControllerType only stores the value and
 * nothing changes on screen until UpdateView runs, so callers call both, in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerSelectWidget : MonoBehaviour
{
    //========================================================================//
    // [HIERARCHY REFERENCES]
    //========================================================================//
    [SerializeField]
    private Image background;
    [SerializeField]
    private Image controllerImage;
    [SerializeField]
    private Image playerIcon;

    [SerializeField]
    private Sprite keyboardAndMouseSprite;
    [SerializeField]
    private Sprite gamepadSprite;
    
    //========================================================================//
    // [ACCESSORS]
    //========================================================================//
    public ControllerSelectControllerType controllerType
    {
        // ControllerSelectViewController reads this to find free slots, and None means free; it
        // can only be changed through SetControllerType.
        get;
        private set;
    }
    
    //========================================================================//
    // [API]
    //========================================================================//
    public void SetControllerType(ControllerSelectControllerType type)
    {
        controllerType = type;
    }
    
    //========================================================================//
    // [BEHAVIORS]
    //========================================================================//
    public void UpdateView()
    {
        // None hides the controller image, and the other two cases show it with the matching
        // sprite.
        switch(controllerType)
        {
            case ControllerSelectControllerType.None:
            {
                // The sprite is left as it is; the next non-None case sets it again before showing
                // the image.
                controllerImage.enabled = false;
                break;
            }
            
            case ControllerSelectControllerType.KeyboardAndMouse:
            {
                controllerImage.enabled = true;
                controllerImage.sprite = keyboardAndMouseSprite;
                break;
            }
            
            case ControllerSelectControllerType.Gamepad:
            {
                controllerImage.enabled = true;
                controllerImage.sprite = gamepadSprite;
                break;
            }
        }
    }
}

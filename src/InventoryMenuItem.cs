/*
 * Base for inventory menu entries. Subclasses supply view refreshing and input handling, while
 * this class owns the selection flag, the text colors and an optional paw indicator. SetSelected
 * stores the flag, runs the subclass hook OnSelect or OnDeselect, and then shows or hides the paws
 * when they are assigned. Text colors come from the shared inventory config unless
 * overrideTextColors is set.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class InventoryMenuItem : MonoBehaviour, IInputHandler
{
    [SerializeField]
    private PawsViewController paws;

    public Relay<PointerEventData> OnPointerEnterRelay = new Relay<PointerEventData>();
    public Relay<PointerEventData> OnPointerExitRelay = new Relay<PointerEventData>();

    protected bool isSelected;
    /// <summary>
    /// Returns the configured normal item color, or the stored override when overrideTextColors is
    /// true; selectedTextColor below follows the same rule.
    /// </summary>
    protected Color normalTextColor
    {
        get
        {
            if (!overrideTextColors)
            {
                return SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.normalItemColor;
            }
            else
            {
                return overrideNormalTextColor;
            }
        }
    }

    protected Color selectedTextColor
    {
        get
        {
            if (!overrideTextColors)
            {
                return SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.selectedItemColor;
            }
            else
            {
                return overrideSelectedTextColor;
            }
        }
    }

    /// <summary>
    /// SetOverrideColors does not set this flag. Until the flag is true the stored colors are
    /// ignored, and if it is set before any call the overrides are default Color values.
    /// </summary>
    public bool overrideTextColors;
    private Color overrideNormalTextColor;
    private Color overrideSelectedTextColor;

    public void SetOverrideColors(Color normal, Color selected)
    {
        overrideNormalTextColor = normal;
        overrideSelectedTextColor = selected;
    }

    public abstract void UpdateView();

    public abstract bool HandleInput(int playerId, UIInputActions action);

    protected virtual void OnSelect() { }
    protected virtual void OnDeselect() { }

    /// <summary>
    /// The subclass hook runs before the paws change. If no paws are assigned, only the flag and
    /// the hook apply.
    /// </summary>
    public void SetSelected(bool selected)
    {
        isSelected = selected;

        if (isSelected)
        {
            OnSelect();
        }
        else
        {
            OnDeselect();
        }

        if (paws != null)
        {
            if (isSelected)
            {
                paws.Show();
            }
            else
            {
                paws.Hide();
            }
        }

    }
}

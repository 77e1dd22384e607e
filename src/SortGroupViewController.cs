/*
 * Cycles a sort button through equipment categories and broadcasts the chosen option. Init hides
 * the group and hooks the button. Each press advances currentOption, wraps past the last category
 * back to All, updates the icon, then dispatches the new option on the relay. SetVisible fades the
 * group in or out over half a second.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

public class SortGroupViewController : MonoBehaviour
{
    public enum SortingOptions
    {
        All,
        Staff,
        Sword,
        Helmet,
        Armor,
        /// <summary>
        /// Max only marks the end of the cycle and is never dispatched.
        /// </summary>
        Max
    }

    public Relay<SortingOptions> onSortButtonPressedRelay = new Relay<SortingOptions>();

    [SerializeField]
    private Image sortIconImage;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private UIButtonViewController sortButton;

    [SerializeField]
    private Sprite staffIcon, swordIcon, helmetIcon, armorIcon;

    /// <summary>
    /// Starts at All, so the first press selects Staff.
    /// </summary>
    private SortingOptions currentOption;

    /// <summary>
    /// Must be called once, after constructions, to setup dependencies not handled yet.
    /// </summary>
    public void Init()
    {
        canvasGroup.alpha = 0;
        sortButton.AddButtonPressed(OnSortButtonPressed);
    }

    public void SetVisible(bool on)
    {
        canvasGroup.DOKill();

        if (on)
        {
            canvasGroup.DOFade(1.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
        }
        else
        {
            canvasGroup.DOFade(0.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
        }
    }

    void OnSortButtonPressed()
    {
        // The cycle order follows the enum: All, Staff, Sword, Helmet, Armor, then back to All.
        currentOption++;

        if(currentOption >= SortingOptions.Max)
        {
            currentOption = SortingOptions.All;
        }

        switch (currentOption)
        {
            case SortingOptions.Staff:
                sortIconImage.sprite = staffIcon;
                break;
            case SortingOptions.Sword:
                sortIconImage.sprite = swordIcon;
                break;
            case SortingOptions.Armor:
                sortIconImage.sprite = armorIcon;
                break;
            case SortingOptions.Helmet:
                sortIconImage.sprite = helmetIcon;
                break;
            case SortingOptions.All:
            default:
                // All shows no icon, because the sprite is set to null.
                sortIconImage.sprite = null;
                break;
        }

        // Listeners receive the option after the icon has already changed.
        onSortButtonPressedRelay.Dispatch(currentOption);
    }
}

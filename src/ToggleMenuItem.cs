/*
 * A menu row that cycles through a list of value strings with minus and plus buttons, clicks on
 * the value, or Left/Right input. Previous and Next wrap the index around the list, dispatch the
 * new index through OnMenuItemToggle, redraw the text and play the selection sound, in that order.
 * SetValues and SetSelectionIndex only store data, so UpdateView must run afterwards to show it.
 * Pointer listeners are paired between OnEnable and OnDisable, and a left press shrinks and
 * recolors the value text until release.
 */
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Gardaro.Localization;

public class ToggleMenuItem : InventoryMenuItem
{
    #region Public Vars

    /// <summary>
    /// Receives the new index after every Previous or Next, before the text is redrawn.
    /// SetSelectionIndex changes the index without dispatching.
    /// </summary>
    public Relay<int> OnMenuItemToggle = new Relay<int>();
    /// <summary>
    /// When true, the value text is laid out left to right even while the current language is right
    /// to left.
    /// </summary>
    public bool IgnoreRTL = false;
    #endregion

    #region Internal
    /// <summary>
    /// Must be non-empty before Previous, Next or UpdateView run. The modulo divides by its length,
    /// and UpdateViewWithColor indexes into it.
    /// </summary>
    public string[] values;
    [SerializeField] TextMeshProUGUI label;
    [SerializeField] Button menuItemButton;
    [SerializeField] TextMeshProUGUI menuItemText;
    [SerializeField] Button negativeButton;
    [SerializeField] Button positiveButton;
    [SerializeField] AnimatedButton[] animatedButtons;
    [SerializeField] Image negativeButtonImage;
    [SerializeField] Image positiveButtonImage;
    [SerializeField] TextMeshProUGUI mouseOverHitbox;
    UIBehaviour[] uiItems;
    /// <summary>
    /// Index into values. SetSelectionIndex stores it unchecked, so an out-of-range number only
    /// fails at the next redraw.
    /// </summary>
    int selectionIndex;
    #endregion
    #region Public Methods
    #region Mutators
    public void SetLabel(string label)
    {
        this.label.SetTranslatedText(label);
    }

    public void SetValues(string[] values)
    {
        this.values = values;
    }

    /// <summary>
    /// Does not redraw; call UpdateView afterwards to show the stored value.
    /// </summary>
    public void SetSelectionIndex(int selectionIndex)
    {
        this.selectionIndex = selectionIndex;
    }

    public void SetPlayerId(int playerId)
    {
        foreach(var button in animatedButtons) {
            button.SetPlayerId(playerId);
        }
    }
    #endregion
    #endregion

    #region Unity Methods

    void Awake()
    {
        // Built in Awake, which Unity runs before OnEnable, so the loop there finds the array
        // ready.
        uiItems = new UIBehaviour[] {menuItemButton, negativeButton, positiveButton};
    }


    void OnEnable()
    {
        negativeButton.OnPointerClickAsRelay().AddListener(negativeButton_OnPointerClick);
        positiveButton.OnPointerClickAsRelay().AddListener(positiveButton_OnPointerClick);
        // Clicking the value itself advances to the next value, just like the plus button.
        menuItemButton.OnPointerClickAsRelay().AddListener(menuItemButton_OnPointerClick);
        foreach(UIBehaviour item in uiItems) {
            item
                .OnPointerEnterAsRelay()
                .AddListener(OnPointerEnter);
            item
                .OnPointerExitAsRelay()
                .AddListener(OnPointerExit);
            item
                .OnPointerDownAsRelay()
                .AddListener(OnPointerDown);
            item
                .OnPointerUpAsRelay()
                .AddListener(OnPointerUp);
        }
            // The hover hitbox forwards only pointer enter.
            mouseOverHitbox
            .OnPointerEnterAsRelay()
            .AddListener(OnPointerEnter);
    }

    

    void OnDisable()
    {
        // Mirrors OnEnable so that a disabled item stops changing its value or forwarding pointer
        // events.
        negativeButton.OnPointerClickAsRelay().RemoveListener(negativeButton_OnPointerClick);
        positiveButton.OnPointerClickAsRelay().RemoveListener(positiveButton_OnPointerClick);
        menuItemButton.OnPointerClickAsRelay().RemoveListener(menuItemButton_OnPointerClick);
        foreach(UIBehaviour item in uiItems) {
            item
                .OnPointerEnterAsRelay()
                .RemoveListener(OnPointerEnter);
            item
                .OnPointerExitAsRelay()
                .RemoveListener(OnPointerExit);
            item
                .OnPointerDownAsRelay()
                .RemoveListener(OnPointerDown);
            item
                .OnPointerUpAsRelay()
                .RemoveListener(OnPointerUp);
        }
        mouseOverHitbox
            .OnPointerEnterAsRelay()
            .RemoveListener(OnPointerEnter);
    }
    #endregion

    #region Listeners

    void negativeButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Only left clicks step the value.
        if(pointerEventData.button == PointerEventData.InputButton.Left) {
            Previous();
        }
    }

    void positiveButton_OnPointerClick(PointerEventData pointerEventData)
    {
        if(pointerEventData.button == PointerEventData.InputButton.Left) {
            Next();
        }
    }


    void menuItemButton_OnPointerClick(PointerEventData pointerEventData)
    {
        if(pointerEventData.button == PointerEventData.InputButton.Left) {
            Next();
        }
    }

    void OnPointerEnter(PointerEventData pointerEventData)
    {
        OnPointerEnterRelay.Dispatch(pointerEventData);
    }

    void OnPointerExit(PointerEventData pointerEventData)
    {
    }

    void OnPointerDown(PointerEventData pointerEventData)
    {
        if(pointerEventData.button == PointerEventData.InputButton.Left) {
            UpdateViewWithColor(selectedTextColor);
            menuItemText.DOScale(0.9f, 0.15f).SetUpdate(true);
        }
    }

    void OnPointerUp(PointerEventData pointerEventData)
    {
        if(pointerEventData.button == PointerEventData.InputButton.Left) {
            UpdateView();
            menuItemText.DOScale(1f, 0.15f).SetUpdate(true);
        }
    }
    #endregion
    #region Internal Methods
    /// <summary>
    /// Left and Right claim the input; every other action returns false so the caller can handle
    /// it.
    /// </summary>
    public override bool HandleInput(int playerId, UIInputActions action)
    {
        bool handled = true;

        switch(action) {
            case UIInputActions.Left:
            {
                Previous();
                break;
            }

            case UIInputActions.Right:
            {
                Next();
                break;
            }

            default:
            {
                handled = false;
                break;
            }
        }

        return handled;
    }

    void Previous()
    {
        // Adding Length - 1 before the modulo wraps backwards without going negative. With 3
        // values, index 0 gives (0 + 2) % 3 = 2, and index 2 gives 1.
        this.selectionIndex = (this.selectionIndex + this.values.Length - 1) % this.values.Length;
        OnMenuItemToggle.Dispatch(selectionIndex);
        this.UpdateView();
        
        // The selection-changed sound from the inventory config plays after listeners and the view
        // have been updated.
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    void Next()
    {
        // Wraps forwards: with 3 values, index 2 gives (2 + 1) % 3 = 0.
        this.selectionIndex = (this.selectionIndex + 1) % this.values.Length;
        OnMenuItemToggle.Dispatch(selectionIndex);
        this.UpdateView();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    public override void UpdateView()
    {
        Color color = isSelected ?
            selectedTextColor :
            normalTextColor;
        UpdateViewWithColor(color);
    }


    void UpdateViewWithColor(Color color)
    {
        // The value string is shown as stored, while the label goes through SetTranslatedText.
        this.menuItemText.text = this.values[selectionIndex];
        // Right-to-left layout follows the current localization unless IgnoreRTL is set.
        this.menuItemText.isRightToLeftText = LocalizationHelper.IsRightToLeft && !IgnoreRTL;
        this.menuItemText.color = color;
    }
    protected override void OnSelect()
    {
        // The animated buttons update only while this item is selected; OnDeselect switches them
        // off.
        foreach(var button in animatedButtons) {
            button.enableButtonUpdate = true;
        }
    }

    protected override void OnDeselect()
    {   
        foreach(var button in animatedButtons) {
            button.enableButtonUpdate = false;
        }
    }
    #endregion
}

/*
 * A menu row that wraps a Unity slider with minus and plus buttons. Every value change reaches
 * listeners the same way: the slider's onValueChanged is forwarded to the public OnValueChanged
 * relay. Button clicks and Left/Right input both step the normalized value by one tenth. Pointer
 * listeners are attached in OnEnable and detached in OnDisable, and a left press recolors the
 * label, buttons, fill and handle until release.
 */
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Gardaro.Localization;

public class SliderMenuItem : InventoryMenuItem
{
    #region Public Vars

    /// <summary>
    /// Receives the slider's value each time it reports a change, including changes made by
    /// SetNormalizedValue and HandleInput.
    /// </summary>
    public Relay<float> OnValueChanged = new Relay<float>();
    #endregion

    #region Internal

    [SerializeField] TextMeshProUGUI label;
    [SerializeField] Slider slider;
    [SerializeField] Button negativeButton;
    [SerializeField] Button positiveButton;
    [SerializeField] Image fillBarBackground;
    [SerializeField] Image fillBar;
    [SerializeField] Image handle;
    [SerializeField] Image negativeButtonImage;
    [SerializeField] Image positiveButtonImage;
    [SerializeField] AnimatedButton[] animatedButtons;
    [SerializeField] TextMeshProUGUI mouseOverHitbox;
    UIBehaviour[] uiItems;
    #endregion

    #region Unity Methods

    void Awake()
    {
        // Built in Awake because Unity runs Awake before OnEnable, so the array exists when
        // OnEnable loops over it.
        uiItems = new UIBehaviour[] {slider, negativeButton, positiveButton};
    }


    void OnEnable()
    {
        slider.onValueChanged.AddListener(slider_OnValueChanged);
        negativeButton
            .OnPointerClickAsRelay()
            .AddListener(negativeButton_OnPointerClick);
        positiveButton
            .OnPointerClickAsRelay()
            .AddListener(positiveButton_OnPointerClick);
        // All three controls report enter, exit, down and up to the same handlers, so pressing any
        // of them recolors the whole row.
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
        // The hover hitbox forwards only pointer enter; it has no exit, down or up listeners.
        mouseOverHitbox
            .OnPointerEnterAsRelay()
            .AddListener(OnPointerEnter);
    }

    void OnDisable()
    {
        // Mirrors OnEnable one for one so that a disabled item stops reacting to pointer events.
        // Any listener added above but not removed here would stay attached.
        slider.onValueChanged.RemoveListener(slider_OnValueChanged);
        negativeButton
            .OnPointerClickAsRelay()
            .RemoveListener(negativeButton_OnPointerClick);
        positiveButton
            .OnPointerClickAsRelay()
            .RemoveListener(positiveButton_OnPointerClick);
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

    void slider_OnValueChanged(float value)
    {
        OnValueChanged.Dispatch(value);
    }

    void negativeButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Clicks go through HandleInput with player 0, so a click on the minus button and a Left
        // input move the slider identically.
        HandleInput(0, UIInputActions.Left);
    }

    void positiveButton_OnPointerClick(PointerEventData pointerEventData)
    {
        HandleInput(0, UIInputActions.Right);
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
            // A left press shows the selected color at once. Release calls UpdateView, which
            // restores the color matching isSelected.
            UpdateViewWithColor(selectedTextColor);
        }
    }

    void OnPointerUp(PointerEventData pointerEventData)
    {
        if(pointerEventData.button == PointerEventData.InputButton.Left) {
            UpdateView();
        }
    }

    #endregion
    #region Public Methods
    #region Mutators
    public void SetLabel(string label)
    {
        this.label.SetTranslatedText(label);
    }


    public void SetNormalizedValue(float value)
    {
        // Setting this fires the slider's onValueChanged when the value actually changes, and
        // through it the OnValueChanged relay.
        slider.normalizedValue = value;
    }
    #endregion
    #endregion

    #region Internal Methods

    public override void UpdateView()
    {
        Color color = isSelected ?
            selectedTextColor :
            normalTextColor;
        UpdateViewWithColor(color);
    }


    void UpdateViewWithColor(Color color)
    {
        this.label.color = color;
        this.negativeButtonImage.color = color;
        this.fillBar.color = color;
        this.positiveButtonImage.color = color;
        this.handle.color = color;
    }

    public override bool HandleInput(int playerId, UIInputActions inputAction)
    {   
        bool handled = false;

        switch(inputAction) {
            case UIInputActions.Left:
            {
                // Each step is one tenth of the range, and Unity clamps normalizedValue to 0..1.
                // So 0.95 + 0.1 ends at 1, and 0.05 - 0.1 ends at 0. Other actions leave handled
                // false so the caller can act on them.
                slider.normalizedValue -= 0.1f;
                handled = true;
                break;
            }
            case UIInputActions.Right:
            {
                slider.normalizedValue += 0.1f;
                handled = true;
                break;
            }
        }

        return handled;
    }
    protected override void OnSelect()
    {
        // The animated buttons update only while this item is selected; OnDeselect switches them
        // off again.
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

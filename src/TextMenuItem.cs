/*
 * A menu row with one translated label that raises OnMenuItemSubmit when chosen. A left click on
 * its button and a Submit input both end in Submit. Pointer enter and exit, from the button or the
 * hover hitbox, are forwarded to the base relays. A left press shrinks the text to 0.9 in the
 * selected color, and release scales it back to 1 and restores the color for the current selection
 * state.
 */
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Gardaro.Localization;

public class TextMenuItem : InventoryMenuItem
{
    #region Public Vars

    /// <summary>
    /// Carries no arguments, so subscribers only learn that this item was submitted.
    /// </summary>
    public Relay OnMenuItemSubmit = new Relay();
    #endregion

    #region Internal
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Button menuItemButton;
    [SerializeField] TextMeshProUGUI menuItemText;
    [SerializeField] TextMeshProUGUI mouseOverHitbox;
    [SerializeField] AnimatedButton[] animatedButtons;
    #endregion
    #region Public Methods
    #region Mutators
    public void SetText(string text)
    {
        menuItemText.SetTranslatedText(text);
    }
    #endregion
    #endregion

    #region Unity Methods
    void OnEnable()
    {
        menuItemButton
            .OnPointerEnterAsRelay()
            .AddListener(TextMenuItem_OnPointerEnter);

        menuItemButton
            .OnPointerExitAsRelay()
            .AddListener(TextMenuItem_OnPointerExit);

        menuItemButton
            .OnPointerDownAsRelay()
            .AddListener(TextMenuItem_OnPointerDown);

        menuItemButton
            .OnPointerUpAsRelay()
            .AddListener(TextMenuItem_OnPointerUp);

        menuItemButton
            .OnPointerClickAsRelay()
            .AddListener(TextMenuItem_OnPointerClick);
        
        // The hitbox forwards both enter and exit, so hovering it acts like hovering the button.
        mouseOverHitbox
            .OnPointerEnterAsRelay()
            .AddListener(TextMenuItem_OnPointerEnter);
        mouseOverHitbox
            .OnPointerExitAsRelay()
            .AddListener(TextMenuItem_OnPointerExit);
    }
    
    void OnDisable()
    {
        // Removes exactly the listeners OnEnable added, so a disabled item no longer forwards
        // pointer events or submits.
        menuItemButton
            .OnPointerEnterAsRelay()
            .RemoveListener(TextMenuItem_OnPointerEnter);

        menuItemButton
            .OnPointerExitAsRelay()
            .RemoveListener(TextMenuItem_OnPointerExit);

        menuItemButton
            .OnPointerDownAsRelay()
            .RemoveListener(TextMenuItem_OnPointerDown);

        menuItemButton
            .OnPointerUpAsRelay()
            .RemoveListener(TextMenuItem_OnPointerUp);

        menuItemButton
            .OnPointerClickAsRelay()
            .RemoveListener(TextMenuItem_OnPointerClick);

        mouseOverHitbox
            .OnPointerEnterAsRelay()
            .RemoveListener(TextMenuItem_OnPointerEnter);
        mouseOverHitbox
            .OnPointerExitAsRelay()
            .RemoveListener(TextMenuItem_OnPointerExit);
    }
    #endregion

    #region Listeners

    void TextMenuItem_OnPointerClick(PointerEventData eventData)
    {   
        // Right and middle clicks are ignored here.
        if(eventData.button == PointerEventData.InputButton.Left) {
            Submit();
        }
    }

    void TextMenuItem_OnPointerDown(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            UpdateViewWithColor(selectedTextColor);
            // SetUpdate(true) runs the tween on unscaled time, so the press animation still plays
            // while Time.timeScale is 0.
            menuItemText.DOScale(0.9f, 0.15f).SetUpdate(true);
        }
    }

    void TextMenuItem_OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            UpdateView();
            // Restores scale 1 over the same 0.15 seconds; DOScale with a single float scales all
            // three axes.
            menuItemText.DOScale(1f, 0.15f).SetUpdate(true);
        }
    }
    void TextMenuItem_OnPointerEnter(PointerEventData pointerEventData)
    {  
        OnPointerEnterRelay.Dispatch(pointerEventData);
    }
    
    void TextMenuItem_OnPointerExit(PointerEventData pointerEventData)
    {
        OnPointerExitRelay.Dispatch(pointerEventData);
    }
    #endregion

    #region Internal Methods
    public override bool HandleInput(int playerId, UIInputActions action)
    {   
        // Starts true and is cleared for every action except Submit, so unclaimed input goes back
        // to the caller.
        bool handled = true;

        if (action == UIInputActions.Submit) {
            Submit();

        } else {
            handled = false;
        }

        return handled;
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
        // Only the text color changes; the scale is handled by the press and release tweens.
        this.menuItemText.color = color;
    }

    void Submit()
    {
        OnMenuItemSubmit.Dispatch();
    }

    protected override void OnSelect()
    {
        // The animated buttons update only between OnSelect and OnDeselect.
        foreach(var button in animatedButtons) {
            button.enableButtonUpdate = true;
        }
    }

    protected override void OnDeselect() 
    {
        foreach (var button in animatedButtons)
        {
            button.enableButtonUpdate = false;
        }

    }
    #endregion
}

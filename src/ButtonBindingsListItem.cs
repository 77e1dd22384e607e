/*
 * One row in a key-bindings list. SetAction stores an action name, id and assign action, and from
 * the name it marks the row as a separator (leading underscore) or as the defaults button
 * ("DEFAULTS"). It then sets the localized label, the language font and the button hint to match.
 * A left-button pointer press and the Submit UI action both reach Submit, which dispatches
 * OnMenuItemSubmit except on separators. The three update methods tween the label color and put
 * the hint into its bindings, listening or prohibited-key state.
 */
using System;
using DG.Tweening;
using I2.Loc;
using Rewired;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonBindingsListItem : InventoryMenuItem
{
    [SerializeField]
    private ButtonHint buttonHint;
    [SerializeField]
    private Button button;
    [SerializeField]
    private TextMeshProUGUI tmp;
    [SerializeField]
    private float transitionDuration;
    public GameObject pawsObject;

    /// <summary>
    /// Listeners get the row itself, so they can read its action, id and assign action through the
    /// getters below.
    /// </summary>
    public Relay<ButtonBindingsListItem> OnMenuItemSubmit = new Relay<ButtonBindingsListItem>();

    private string action;
    private int id;
    private ButtonBindingsViewController.AssignAction assignAction;
    private bool isSeparator;
    private bool isDefaultsButton;

    private void OnEnable()
    {
        // Submission fires on pointer down, not on release; these handlers are removed again in
        // OnDisable, so a disabled row reacts to no pointer events.
        button.OnPointerDownAsRelay().AddListener(button_OnPointerClick);
        button.OnPointerEnterAsRelay().AddListener(button_OnPointerEnter);
        button.OnPointerExitAsRelay().AddListener(button_OnPointerExit);
    }

    private void OnDisable()
    {
        button.OnPointerDownAsRelay().RemoveListener(button_OnPointerClick);
        button.OnPointerEnterAsRelay().RemoveListener(button_OnPointerEnter);
        button.OnPointerExitAsRelay().RemoveListener(button_OnPointerExit);
    }

    void button_OnPointerEnter(PointerEventData pointerEventData)
    {
        OnPointerEnterRelay.Dispatch(pointerEventData);
    }

    void button_OnPointerExit(PointerEventData pointerEventData)
    {
    }

    void button_OnPointerClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            Submit();
        }
    }

    public string GetAction()
    {
        return action;
    }

    public int GetId()
    {
        return id;
    }

    public ButtonBindingsViewController.AssignAction GetAssignAction()
    {
        return assignAction;
    }

    public void SetAction(string action, int id, ButtonBindingsViewController.AssignAction assignAction)
    {
        this.action = action;
        this.id = id;
        this.assignAction = assignAction;

        // The name must be non-null and non-empty, since its first character is read.
        if (action[0] == '_')
        {
            isSeparator = true;
        }

        if (action == "DEFAULTS")
        {
            isDefaultsButton = true;
        }

        // Separator rows hide the paws object; every other row shows it.
        pawsObject.SetActive(!isSeparator);

        // Set the action name
        string buttonText = $"Script/ACTIONNAME_{action}";
        // The term key is built from the action name, so an action "Jump" looks up
        // "Script/ACTIONNAME_Jump".
        tmp.text = LocalizationHelper.TranslateLTR(buttonText);

        // Get active language
        var languageCode = LocalizationManager.GetLanguageCode(LocalizationManager.CurrentLanguage);
        // The font is itself a localized term: "Asset/CHELA_" plus the current language code
        // yields a reference that is resolved to a TMP font asset.
        var fontRef = LocalizationManager.GetTermTranslation($"Asset/CHELA_{languageCode}");
        tmp.font = LocalizationManager.GetTranslatedObject<TMP_FontAsset>(fontRef);

        if (isSeparator || isDefaultsButton)
        {
            tmp.alignment = TextAlignmentOptions.Center;
        }
        
        this.buttonHint.SetValues(0, id, false);

        // Only ordinary action rows show their binding hint; separators and the defaults button
        // hide it.
        this.buttonHint.gameObject.SetActive(!isSeparator && !isDefaultsButton);
    }

    public void UpdateViewListening()
    {
        var targetColor = isSelected ? selectedTextColor : normalTextColor;
        // DOKill stops any running color tween before a new one starts, and SetUpdate(true) runs
        // the tween on unscaled time, so it still animates when Time.timeScale is 0.
        tmp.DOKill();
        tmp.DOColor(targetColor, transitionDuration).SetUpdate(true);

        buttonHint.UpdateViewListening();
    }

    public void UpdateViewProhibitedKey(Action onCompleteCallback)
    {
        var textColor = isSelected ? selectedTextColor : normalTextColor;
        tmp.DOKill();
        tmp.DOColor(textColor, transitionDuration).SetUpdate(true);

        // The wrapper clears the callback after its first call, so the caller's callback runs at
        // most once even if the hint completes more than once.
        buttonHint.UpdateViewProhibitedKey(() =>
        {
            onCompleteCallback?.Invoke();
            onCompleteCallback = null;
        });
    }

    public override void UpdateView()
    {
        Color targetColor = isSelected ? selectedTextColor : normalTextColor;
        tmp.DOKill();
        tmp.DOColor(targetColor, transitionDuration).SetUpdate(true);

        // The flag is true only when the assign action's range is AxisRange.Positive.
        buttonHint.UpdateViewBindings(-1, assignAction.actionRange == AxisRange.Positive);
    }

    public override bool HandleInput(int playerId, UIInputActions action)
    {
        // Only Submit reports the input as handled, even on a separator where Submit does nothing.
        if (action == UIInputActions.Submit)
        {
            Submit();
            return true;
        }

        return false;
    }

    void Submit()
    {
        // Separators take no submission, so listeners never receive them.
        if (isSeparator) 
        {
            return;
        }   

        OnMenuItemSubmit.Dispatch(this);
    }
}

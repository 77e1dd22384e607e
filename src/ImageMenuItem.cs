/*
 * Turns pointer and navigation input on one menu entry into a single argument-free submit signal,
 * plus press and hover feedback. OnEnable subscribes handlers to pointer relays on the button and
 * on a text hitbox, and OnDisable removes them, so the item reacts only while the component is
 * enabled. Pressing the left button shrinks the image and releasing it restores the size. A left
 * click or a Submit action dispatches OnMenuItemSubmit. Hover from either object is forwarded to
 * the base class relays, and selection switches the animated buttons' updating on or off.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ImageMenuItem : InventoryMenuItem
{

    /// <summary>
    /// Dispatched with no arguments by both a left click and the Submit input action, so listeners
    /// cannot tell which one caused it.
    /// </summary>
    public Relay OnMenuItemSubmit = new Relay();

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Button menuItemButton;

    [SerializeField]
    private RectTransform menuItemImageRectTransform;

    [SerializeField]
    private TextMeshProUGUI mouseOverHitbox;

    [SerializeField]
    private AnimatedButton[] animatedButtons;

    private void OnEnable()
    {
        menuItemButton.OnPointerEnterAsRelay().AddListener(_OnPointerEnter, false);
        menuItemButton.OnPointerExitAsRelay().AddListener(_OnPointerExit, false);
        menuItemButton.OnPointerDownAsRelay().AddListener(_OnPointerDown, false);
        menuItemButton.OnPointerUpAsRelay().AddListener(_OnPointerUp, false);
        menuItemButton.OnPointerClickAsRelay().AddListener(_OnPointerClick, false);

        // The text hitbox forwards hover only, so pointing at the label counts as entering the
        // item, but pressing on it neither scales nor submits.
        mouseOverHitbox.OnPointerEnterAsRelay().AddListener(_OnPointerEnter, false);
        mouseOverHitbox.OnPointerExitAsRelay().AddListener(_OnPointerExit, false);
    }

    /// <summary>
    /// Mirrors OnEnable listener for listener, so a disabled item stops reacting to pointer events.
    /// </summary>
    private void OnDisable()
    {
        menuItemButton.OnPointerEnterAsRelay().RemoveListener(_OnPointerEnter);
        menuItemButton.OnPointerExitAsRelay().RemoveListener(_OnPointerExit);
        menuItemButton.OnPointerDownAsRelay().RemoveListener(_OnPointerDown);
        menuItemButton.OnPointerUpAsRelay().RemoveListener(_OnPointerUp);
        menuItemButton.OnPointerClickAsRelay().RemoveListener(_OnPointerClick);
        mouseOverHitbox.OnPointerEnterAsRelay().RemoveListener(_OnPointerEnter);
        mouseOverHitbox.OnPointerExitAsRelay().RemoveListener(_OnPointerExit);
    }

    private void _OnPointerClick(PointerEventData eventData)
    {
        // Right and middle clicks are ignored.
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        Submit();
    }

    private void _OnPointerDown(PointerEventData pointerEventData)
    {
        if (pointerEventData.button != PointerEventData.InputButton.Left)
            return;

        // Shrinks the image to 90% over 0.15 s. SetUpdate(true) runs the tween on unscaled time,
        // so it still plays when Time.timeScale is 0.
        menuItemImageRectTransform.DOScale(0.9f, 0.15f).SetUpdate(true);
    }

    private void _OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button != PointerEventData.InputButton.Left)
            return;

        // Restores full scale on a left-button release, using the same duration and unscaled time
        // as the press.
        menuItemImageRectTransform.DOScale(1f, 0.15f).SetUpdate(true);
    }

    private void _OnPointerEnter(PointerEventData pointerEventData)
    {
        // Hover from either the button or the hitbox reaches anyone listening on the base class
        // relay.
        OnPointerEnterRelay.Dispatch(pointerEventData);
    }

    private void _OnPointerExit(PointerEventData pointerEventData)
    {
        OnPointerExitRelay.Dispatch(pointerEventData);
    }

    /// <summary>
    /// Only Submit is consumed. Every other action returns false and is reported as unhandled.
    /// </summary>
    public override bool HandleInput(int playerId, UIInputActions action)
    {
        bool handled = true;

        switch (action)
        {
            case UIInputActions.Submit:
                Submit();
                break;
            default:
                handled = false;
                break;
        }

        return handled;
    }
    private void Submit()
    {
        OnMenuItemSubmit.Dispatch();
    }

    /// <summary>
    /// The animated buttons update only while this item is selected; OnDeselect switches them back
    /// off.
    /// </summary>
    protected override void OnSelect()
    {
        foreach (var animatedButton in animatedButtons)
        {
            animatedButton.enableButtonUpdate = true;
        }
    }

    protected override void OnDeselect()
    {
        foreach (var animatedButton in animatedButtons)
        {
            animatedButton.enableButtonUpdate = false;
        }
    }

    /// <summary>
    /// Nothing to refresh for an image item.
    /// </summary>
    public override void UpdateView()
    {
        
    }
}

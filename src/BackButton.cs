/*
 * Turns a text menu item into a back button. Hovering scales the control to 1.15 and plays the
 * selection sound, and leaving scales it back to 1. A submit is re-dispatched through this
 * component's own relay. UpdateView refreshes the item and hint, and shows the hint only for
 * console input.
 */
using DG.Tweening;
using Sigtrap.Relays;
using System;
using UnityEngine;

public class BackButton : MonoBehaviour
{
    [SerializeField] TextMenuItem menuItem;
    [SerializeField] RectTransform controlRectTransform;
    [SerializeField] ButtonHint buttonHint;

    public Relay OnMenuItemSubmit = new Relay();

    void Awake()
    {
        menuItem.OnPointerEnterRelay.AddListener(OnPointerEnter);
        menuItem.OnPointerExitRelay.AddListener(OnPointerExit);
        menuItem.OnMenuItemSubmit.AddListener(() =>
        {
            OnMenuItemSubmit.Dispatch();
        });
    }

    void OnPointerEnter(UnityEngine.EventSystems.PointerEventData obj)
    {
        // DOKill stops any running scale tween so quick enter and exit events don't fight over the
        // scale.
        controlRectTransform.DOKill();
        controlRectTransform.DOScale(1.15f, 0.15f).SetUpdate(true);

        Contexts.sharedInstance.audio.CreateSFX(
            SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    void OnPointerExit(UnityEngine.EventSystems.PointerEventData obj)
    {
        controlRectTransform.DOKill();
        controlRectTransform.DOScale(1f, 0.15f).SetUpdate(true);
    }

    public void UpdateView()
    {
        menuItem.UpdateView();
        buttonHint.UpdateView(-1, true);
        buttonHint.gameObject.SetActive(Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console);
    }
}

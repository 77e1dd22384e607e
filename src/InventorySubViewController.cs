using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades an inventory panel's CanvasGroup in and out, and turns the canvas and raycaster off once
/// it is fully hidden so a hidden panel neither draws nor takes clicks.
/// </summary>
public class InventorySubViewController : MonoBehaviour
{
    [SerializeField] protected Canvas canvas;
    [SerializeField] protected GraphicRaycaster graphicRaycaster;
    [SerializeField] protected CanvasGroup canvasGroup;
    TweenCallback _afterHideDelegate;

    /// <summary>
    /// The delegate is built once and cached, so each Hide does not allocate a fresh one for
    /// OnComplete.
    /// </summary>
    TweenCallback AfterHideDelegate
    {
        get
        {
            if (_afterHideDelegate == null)
            {
                _afterHideDelegate = AfterHide;
            }

            return _afterHideDelegate;
        }
    }

    bool isShown;

    public void Show(float t)
    {
        BeforeShow();
        // Stops any fade still running, so a Hide that is cut short by a Show cannot finish later
        // and switch the canvas off.
        canvasGroup.DOKill();
        // A duration of zero or less snaps straight to the end state with no tween.
        if (t <= 0)
        {
            canvasGroup.alpha = 1;
            return;
        }

        // Use unscaled time so it fully fades in; it can pause when you open the inventory
        // because Time.timeScale = 0
        canvasGroup.DOFade(1, t).SetUpdate(true);
    }

    public void Hide(float t)
    {
        BeforeHide();
        canvasGroup.DOKill();
        if (t <= 0)
        {
            canvasGroup.alpha = 0;
            // The instant path must call AfterHide itself, because no tween completion will call
            // it.
            AfterHide();
            return;
        }

        // Use unscaled time so it fully fades out; it can pause when you open the inventory
        // because Time.timeScale = 0
        canvasGroup.DOFade(0, t).SetUpdate(true).OnComplete(AfterHideDelegate);
    }

    void BeforeShow()
    {
        canvas.enabled = true;
        // The raycaster is optional and may be left unassigned.
        if (graphicRaycaster != null) graphicRaycaster.enabled = true;
        OnBeforeShow();
    }

    void BeforeHide()
    {
        OnBeforeHide();
    }

    void AfterHide()
    {
        canvas.enabled = false;
        if (graphicRaycaster != null) graphicRaycaster.enabled = false;
        OnAfterHide();
    }

    protected virtual void OnBeforeShow()
    {
    }

    protected virtual void OnBeforeHide()
    {
    }

    protected virtual void OnAfterHide()
    {
    }
}

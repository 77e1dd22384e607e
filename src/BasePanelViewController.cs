using System;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;

/// <summary>
/// Base of the modal panels. Hide hands the panel and a close callback to the OnHidePanel
/// listeners (the panel stack fades it out); the callbacks added with AddPanelCloseCallback run
/// once, when a listener calls that close callback.
/// </summary>
public abstract class BasePanelViewController : MonoBehaviour
{
    /// <summary>
    /// Input reaches the panel from the panel stack only while this is not None.
    /// </summary>
    public InputState activeInputState = InputState.UI;
    /// <summary>
    /// When set, fadeTime replaces the panel stack's shared fade time.
    /// </summary>
    public bool ownFadeTime;
    public float fadeTime = 0.25f;
    /// <summary>
    /// The panels beneath this one fade out while it is shown.
    /// </summary>
    public bool hideAllPanelsWhenShowing;

    public Relay<BasePanelViewController, TweenCallback> OnHidePanel = new Relay<BasePanelViewController, TweenCallback>();

    [SerializeField] Canvas canvas;
    [SerializeField] CanvasGroup canvasGroup;
    Action panelCloseCallbacks;

    public Canvas baseCanvas
    {
        get
        {
            if (canvas == null)
            {
                canvas = GetComponent<Canvas>();
                if (canvas == null) canvas = gameObject.AddComponent<Canvas>();
            }
            return canvas;
        }
    }

    public CanvasGroup baseCanvasGroup
    {
        get
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
                if (canvasGroup == null) canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            return canvasGroup;
        }
    }

    public virtual void Show()
    {
        baseCanvas.enabled = true;
    }

    public virtual void Hide()
    {
        OnHidePanel.Dispatch(this, OnPanelClosed);
    }

    public virtual void ProcessInput(int playerID, UIInputActions action)
    {
    }

    /// <summary>
    /// Runs callback once, the next time the panel has closed.
    /// </summary>
    public void AddPanelCloseCallback(Action callback)
    {
        panelCloseCallbacks += callback;
    }

    void OnPanelClosed()
    {
        // Taken first, so a callback may add the callback of the panel's next showing.
        Action callbacks = panelCloseCallbacks;
        panelCloseCallbacks = null;
        callbacks?.Invoke();
    }
}

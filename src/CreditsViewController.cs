/*
 * A credits screen that scrolls its content upward in an endless loop while it is shown, and
 * closes on Cancel input or the back button. OnShow plays a sound, registers this object as a UI
 * input listener, resets the content to its start position and starts the MotionLogic coroutine.
 * OnHide unregisters the listener and stops the coroutine that OnShow started. Close hides the
 * screen and then dispatches OnClose. Awake keeps the canvas hidden, sets the start position, sets
 * up the Apple group, binds the back button and fills in the version text.
 */
using System;
using System.Collections;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;

public class CreditsViewController : BaseViewController, IUIInputListener
{
    public Relay OnClose = new Relay();

    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    private float startYPosition;

    [SerializeField]
    private float endYPosition;

    //========================================================================//
    // [COMPONENT HIERARCHY REFERENCES]
    //========================================================================//
    [SerializeField]
    private CreditsContentViewController contentViewController;
    [SerializeField]
    private BackButton backButton;

    [SerializeField]
    private TextMeshProUGUI versionText;

    //========================================================================//
    // [STATE]
    //========================================================================//
    private Coroutine coroutine;

    //========================================================================//
    // [INITIALIZATION]
    //========================================================================//
    private void Awake()
    {
        canvas.enabled = false;
        InitializeAnimation();
        contentViewController.Initialize();
        
        InitializeCloseButton();
        UpdateVersionText();
    }

    //========================================================================//
    // [THREADS]
    //========================================================================//
    private IEnumerator MotionLogic()
    {
        while (true)
        {
            // Unscaled time keeps the scrolling going while Time.timeScale is 0. Example: with
            // moveSpeed 50 and a 0.02 s frame, the content moves up 1 unit.
            var speed = moveSpeed * Time.unscaledDeltaTime;

            var position = contentViewController.transform.localPosition;
            position.y += speed;
            // Once the content passes endYPosition it jumps back to startYPosition; this only
            // loops correctly when endYPosition is above startYPosition.
            if(position.y >= endYPosition )
            {
                position.y = startYPosition;
            }

            contentViewController.transform.localPosition = position;

            yield return null;
        }
    }

    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        // Only Cancel closes the screen; all other actions are ignored.
        if (action != UIInputActions.Cancel)
        {
            return;
        }

        Close();
    }

    //========================================================================//
    // [METHODS] : Menu Actions
    //========================================================================//
    private void Close()
    {
        // The screen is hidden before OnClose is dispatched to its listeners.
        Hide();
        
        OnClose.Dispatch();
    }
    
    //========================================================================//
    // [METHODS] : State
    //========================================================================//
    protected override void OnShow()
    {
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

        // The content is reset here so that each showing starts scrolling from startYPosition.
        InitializeAnimation();

        // The handle is kept so that OnHide can stop this exact coroutine.
        coroutine = StartCoroutine(MotionLogic());

        backButton.UpdateView();
    }

    protected override void OnHide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);

        StopCoroutine(coroutine);
    }

    //========================================================================//
    // [METHODS] : Setup
    //========================================================================//
    private void InitializeCloseButton()
    {
        // RemoveAll clears earlier listeners, so Close is the only submit handler.
        backButton.OnMenuItemSubmit.RemoveAll();
        backButton.OnMenuItemSubmit.AddListener(Close);
    }

    private void InitializeAnimation()
    {
        // アニメーションの初期位置に設定
        var position = contentViewController.transform.localPosition;
        position.y = startYPosition;
        contentViewController.transform.localPosition = position;
    }

    private void UpdateVersionText()
    {
        // The text is the version string from the game config, copied as it is.
        var version = Contexts.sharedInstance.config.gameConfig.value.Version;
        versionText.text = version;
    }
}

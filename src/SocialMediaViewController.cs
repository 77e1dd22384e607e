/*
 * Runs a menu of four social media buttons plus a back button. Showing the view registers it for
 * UI input, resets the selection and wires each button to open its link, and hiding undoes this.
 * Up and Down cycle the highlighted entry with wrap-around, the highlighted button gets each
 * action first, and Cancel or the back button closes the view and dispatches OnClose. With touch
 * input no entry is highlighted, and pointer hover changes the selection only while the input
 * state is UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entitas;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Dependencies.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Sigtrap.Relays;
using CatQuest.Game.CME;
using CatQuest.Game.Battle;
using CatQuest.Game.Cinematic;
using CatQuest.Game.UI;
using CatQuest.Location;
using Rewired.UI.ControlMapper;

public class SocialMediaViewController : BaseViewController, IUIInputListener
{
    public Relay OnClose = new Relay();

    string[] terms =
    {
        "Script/SOCIALMEDIA_FACEBOOK",
        "Script/SOCIALMEDIA_DISCORD",
        "Script/SOCIALMEDIA_TWITTER",
        "Script/SOCIALMEDIA_YOUTUBE",
    };

    /// <summary>
    /// The order must match the menuItems list built in Awake, because button i opens urls[i].
    /// </summary>
    string[] urls =
    {
        Constants.Strings.FacebookURL,
        Constants.Strings.DiscordURL,
        Constants.Strings.TwitterURL,
        Constants.Strings.YouTubeURL,
    };

    List<InventoryMenuItem> menuItems = new List<InventoryMenuItem>();

    [SerializeField]
    private ImageMenuItem facebook;
    [SerializeField]
    private ImageMenuItem discord;
    [SerializeField]
    private ImageMenuItem twitter;
    [SerializeField]
    private ImageMenuItem youtube;
    [SerializeField]
    private BackButton backButton;

    private int selectionIndex = 0;
    private bool willHandleInput;

    private InputContext inputContext;

    private void Awake()
    {
        inputContext = Contexts.sharedInstance.input;

        // Replaces the field's initial list. This order fixes both the navigation order and which
        // URL each button opens.
        menuItems = new List<InventoryMenuItem>()
        {
            (InventoryMenuItem)facebook,
            (InventoryMenuItem)discord,
            (InventoryMenuItem)twitter,
            (InventoryMenuItem)youtube,
        };

        foreach (var item in menuItems)
        {
            // Each closure captures its own item, so IndexOf returns the hovered button's
            // position.
            item.OnPointerEnterRelay.AddListener(_ =>
            {
                // Hover is ignored unless input is in the UI state, so pointer movement during
                // other states leaves the selection alone.
                if (Contexts.sharedInstance.input.inputState.value != InputState.UI)
                {
                    return;
                }

                selectionIndex = menuItems.IndexOf(item);

                UpdateView();
                AudioContextExtensions.CreateSFX(Contexts.sharedInstance.audio, SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            });
        }
    }

    /// <summary>
    /// Called from OnShow and undone by Teardown from OnHide.
    /// </summary>
    public void Initialize()
    {
        ControllerManager.Instance.OnControllerCountChanged.AddListener(OnControllerCountChanged);

        InitializeMenuItems();
        InitializeCloseButton();
    }

    public void Teardown()
    {
        ControllerManager.Instance.OnControllerCountChanged.RemoveListener(OnControllerCountChanged);

        TeardownMenuItems();
    }

    private void OnControllerCountChanged(int count)
    {
        UpdateView();
    }

    private void InitializeMenuItems()
    {
        // The loop is bounded by urls.Length, so menuItems needs at least that many entries, and
        // each of them must be an ImageMenuItem for the cast to succeed.
        for (int i = 0; i < urls.Length; i++)
        {
            var urlButton = (ImageMenuItem)menuItems[i];

            // Copied to a local so each lambda keeps its own URL instead of sharing the loop
            // counter.
            var url = urls[i];

            // Clearing first stops a repeated show from adding a second submit handler to the same
            // button.
            urlButton.OnMenuItemSubmit.RemoveAll(true, true);
            urlButton.OnMenuItemSubmit.AddListener(() =>
            {
                AudioContextExtensions.CreateSFX(Contexts.sharedInstance.audio, SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                StartCoroutine(OpenURL(url));
            });
        }
    }

    IEnumerator OpenURL(string url)
    {
        // Waits 0.05 s of unscaled real time, so the wait still ends when Time.timeScale is 0, and
        // only then hands the link to the platform.
        yield return new WaitForSecondsRealtime(0.05f);

        Application.OpenURL(url);
    }

    private void TeardownMenuItems()
    {
        for (int i = 0; i < urls.Length; i++)
        {
            var urlButton = (ImageMenuItem)menuItems[i];
            urlButton.OnMenuItemSubmit.RemoveAll(true, true);
        }
    }

    protected override void OnShow()
    {
        Debug.Log("SocialMediaViewController Enable");

        AudioContextExtensions.CreateSFX(Contexts.sharedInstance.audio, SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

        // Every show starts from the first button. UpdateView then sets the index to -1 if input
        // is touch.
        selectionIndex = 0;

        UpdateView();

        willHandleInput = true;

        Initialize();
    }

    protected override void OnHide()
    {
        Debug.Log("SocialMediaViewController Disable");

        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        willHandleInput = false;

        Teardown();
    }

    private void InitializeCloseButton()
    {
        backButton.OnMenuItemSubmit.RemoveAll(true, true);
        backButton.OnMenuItemSubmit.AddListener(Close);
    }

    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        if(!willHandleInput)
        {
            return;
        }

        // At -1, the touch case, no item sees the action. Otherwise the highlighted button may
        // consume it, for example Submit opening its link, and navigation is then skipped.
        var handled = selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerID, action);
        
        if(handled)
        {
            return;
        }

        switch (action)
        {
            case UIInputActions.Up:
                {
                    // Up wraps from the first entry to the last, so with four items index 0
                    // becomes 3. From -1 it gives -2, which UpdateView clamps to 0, or resets to
                    // -1 on touch.
                    selectionIndex = selectionIndex == 0 ? menuItems.Count - 1 : selectionIndex - 1;
                    UpdateView();
                    AudioContextExtensions.CreateSFX(Contexts.sharedInstance.audio, SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    break;
                }

            case UIInputActions.Down:
                {
                    // Down wraps with modulo, so with four items index 3 becomes 0; from -1 it
                    // gives 0.
                    selectionIndex = (selectionIndex + 1) % menuItems.Count;
                    UpdateView();
                    AudioContextExtensions.CreateSFX(Contexts.sharedInstance.audio, SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    break;
                }

            case UIInputActions.Cancel:
                {
                    Close();
                    break;
                }
        }
    }

    private void Close()
    {
        Hide(null, true, true);

        // Input is ignored from here until the next OnShow sets the flag again.
        willHandleInput = false;

        OnClose.Dispatch();
    }

    public void UpdateView()
    {
        // On touch no entry is highlighted: -1 matches no index in the loop below and makes
        // OnUIInput skip item handling.
        if (inputContext.inputSystemType.value == InputSystemType.Touch)
        {
            selectionIndex = -1;
        }
        else
        {
            // Any other input clamps the index into range, so the -2 produced by Up from -1
            // becomes 0.
            selectionIndex = Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);
        }

        for (int i = 0; i < menuItems.Count; i++)
        {
            menuItems[i].SetSelected(i == selectionIndex);
            menuItems[i].UpdateView();
        }

        // The back button is outside menuItems, so it is redrawn separately and gets no
        // SetSelected call.
        backButton.UpdateView();
    }
}

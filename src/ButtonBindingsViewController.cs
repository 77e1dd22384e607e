/*
 * Drives a rebinding screen that lists input actions in three scroll columns and lets a keyboard
 * or mouse user pick one and rebind it. Awake builds one list item per entry of actionsDictionary,
 * spreading the items across the columns, and wires pointer and submit listeners. Show or
 * ShowInTitle fades the screen in and registers it as a UI input listener; Hide or OnHide saves
 * the user data store and unregisters it. The willHandleInput flag gates navigation, submits,
 * Close and redraws, and it is forced on for a moment wherever a redraw must run while input stays
 * blocked. A finished rebind is announced through the static OnAnyButtonBindingsChanged relay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;
using Rewired;
using Sigtrap.Relays;
using Entitas;
using Gardaro.Inventory.Configuration;
using DG.Tweening;
using Gardaro.Audio;
using UnityEngine.UI;
using System.Linq;

public class ButtonBindingsViewController : BaseViewController, IUIInputListener {

    /// <summary>
    /// Dispatched only by Close, and only while willHandleInput is true; Close clears the flag
    /// first, so a second close request does nothing until a Show path sets it again.
    /// </summary>
    public Relay OnClose = new Relay();

    /// <summary>
    /// The first-half column; Awake fills it with items 0 to Count/2-1.
    /// </summary>
    [SerializeField] ScrollRect scrollRect;
    /// <summary>
    /// Holds the items after the middle one, from Count/2+1 to the end.
    /// </summary>
    [SerializeField] ScrollRect scrollRect1;
    /// <summary>
    /// Holds the single middle item, pushed down by Count/2 empty placeholders so it sits on the
    /// same row as its index.
    /// </summary>
    [SerializeField] ScrollRect scrollRect2;
    [SerializeField] GameObject listItemPrefab;
    [SerializeField] GameObject listItemPrefabEmpty;

    /// <summary>
    /// Index i matches the i-th entry enumerated from actionsDictionary in Awake; selectionIndex
    /// points into this array.
    /// </summary>
    ButtonBindingsListItem[] listItems;
    int selectionIndex;

    /// <summary>
    /// Keys are the labels handed to each list item, and listItem.GetAction() is looked up here on
    /// submit; Awake replaces this instance with the filled one.
    /// </summary>
    Dictionary<string, AssignAction> actionsDictionary = new Dictionary<string, AssignAction>();
    /// <summary>
    /// Pairs a Rewired action with the side of its axis to bind, so one axis action can appear
    /// twice, as LEFT/RIGHT or UP/DOWN.
    /// </summary>
    public class AssignAction
    {
        public InputAction action;
        public AxisRange actionRange;

        public AssignAction() { }
        public AssignAction(InputAction action, AxisRange actionRange)
        {
            this.action = action;
            this.actionRange = actionRange;
        }
    }
    
    [SerializeField] public BackButton backButton;
    [SerializeField] public CanvasGroup blackBackgroundCanvasGroup;
    public ButtonBindingsPrompt bindingsPrompt;

    /// <summary>
    /// When false, UpdateView, OnUIInput, submits and Close all return early.
    /// </summary>
    bool willHandleInput;

    /// <summary>
    /// Rewired map category whose joystick maps are turned off for player 0 while this screen
    /// exists.
    /// </summary>
    const string category = "World";

    public CanvasGroup CanvasGroup
    {
        get { return canvasGroup; }
    }

	/// <summary>
	/// Starts the black background fading out, then disables its Canvas once the fade ends, so it
	/// starts hidden until a Show path fades it back in.
	/// </summary>
	void Awake()
	{
        blackBackgroundCanvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => {
            blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = false;
        });
        // Turns off player 0's joystick maps in both the gameplay category and the UI category.
        ReInput.players.GetPlayer(0).controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, category);
        ReInput.players.GetPlayer(0).controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, "UI");

        // コントローラーのキーマッピング順
        actionsDictionary = new Dictionary<string, AssignAction>()
        {
            { "ATTACK", new AssignAction(ReInput.mapping.GetAction("Attack"), AxisRange.Positive) },
            { "ROLL", new AssignAction(ReInput.mapping.GetAction("Roll"), AxisRange.Positive) },
            { "SWAP", new AssignAction(ReInput.mapping.GetAction("Swap Character"), AxisRange.Positive) },
            { "SPELL1", new AssignAction(ReInput.mapping.GetAction("Spell1"), AxisRange.Positive) },
            { "SPELL2", new AssignAction(ReInput.mapping.GetAction("Spell2"), AxisRange.Positive) },
            { "SPELL3", new AssignAction(ReInput.mapping.GetAction("Spell3"), AxisRange.Positive) },
            { "SPELL4", new AssignAction(ReInput.mapping.GetAction("Spell4"), AxisRange.Positive) },
            { "DEFAULTS", new AssignAction(ReInput.mapping.GetAction("Defaults"), AxisRange.Positive) },
            { "LEFT", new AssignAction(ReInput.mapping.GetAction("Move Horizontal"), AxisRange.Negative) },
            { "RIGHT", new AssignAction(ReInput.mapping.GetAction("Move Horizontal"), AxisRange.Positive) },
            { "UP", new AssignAction(ReInput.mapping.GetAction("Move Vertical"), AxisRange.Positive) },
            { "DOWN", new AssignAction(ReInput.mapping.GetAction("Move Vertical"), AxisRange.Negative) },
            { "TOGGLE_INVENTORY", new AssignAction(ReInput.mapping.GetAction("ToggleInventory"), AxisRange.Positive) },
            { "USE", new AssignAction(ReInput.mapping.GetAction("Interact"), AxisRange.Positive) },
            { "SORT", new AssignAction(ReInput.mapping.GetAction("Sort"), AxisRange.Positive) },
        };
        selectionIndex = 0;

        // 3カラムを設定
        listItems = new ButtonBindingsListItem[actionsDictionary.Count];
        // With the 15 entries above, Count/2 is 7: indices 0-6 go to scrollRect, index 7 to
        // scrollRect2, and indices 8-14 to scrollRect1.
        for (int i = 0; i < actionsDictionary.Count; i++)
        {
            ButtonBindingsListItem listItem;
            var key = actionsDictionary.ElementAt(i).Key;
            var val = actionsDictionary.ElementAt(i).Value;

            if (i < actionsDictionary.Count/2)
            {
                listItem = Instantiate(listItemPrefab, scrollRect.content.transform).GetComponent<ButtonBindingsListItem>();
            }
            else if (i > actionsDictionary.Count/2)
            {
                listItem = Instantiate(listItemPrefab, scrollRect1.content.transform).GetComponent<ButtonBindingsListItem>();
            }
            else
            {
                // Adds Count/2 empty rows, 7 here, to the middle column before its only real item.
                for (int j = 0; j < actionsDictionary.Count / 2; j++)
                {
                    var listItemEmpty = Instantiate(listItemPrefabEmpty, scrollRect2.content.transform);
                }
                listItem = Instantiate(listItemPrefab, scrollRect2.content.transform).GetComponent<ButtonBindingsListItem>();
            }
            // A label whose action name is not found gets id -1 instead of an action id.
            if (val.action != null)
            {
                listItem.SetAction(key, val.action.id, actionsDictionary.ElementAt(i).Value);
            }
            else
            {
                listItem.SetAction(key, -1, actionsDictionary.ElementAt(i).Value);
            }
            listItems[i] = listItem;

            listItem.OnMenuItemSubmit.AddListener(listItem_OnMenuItemSubmit);

            // Hover selection is wired only on desktop platforms; the sound plays only while input
            // is handled, but the selection and redraw happen regardless.
            var platform = Contexts.sharedInstance.config.platform.value;
            if(platform == Platform.MacOS || platform == Platform.Windows)
            {
                listItem.OnPointerEnterRelay.AddListener((_) => {

                    selectionIndex = System.Array.IndexOf(listItems, listItem);
                    UpdateView();
                    if(willHandleInput)
                        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                });
            }

            listItem.overrideTextColors = true;
            listItem.SetOverrideColors(SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor, SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor);
        }

        // Forces a layout pass so the new items have sizes before any scrolling.
        Canvas.ForceUpdateCanvases();

        backButton.OnMenuItemSubmit.AddListener(Close);
    }

    /// <summary>
    /// Closes only on a left click; other mouse buttons are ignored.
    /// </summary>
    void closeButton_OnPointerClick(UnityEngine.EventSystems.PointerEventData pointerEventData)
    {
        if (pointerEventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
            Close();
    }

    /// <summary>
    /// Reloads stored bindings, enables input, registers for UI input and redraws from the first
    /// item.
    /// </summary>
    protected override void OnShow()
    {
        Debug.Log("ButtonBindingsViewController Enable");

        ReInput.userDataStore.Load();

        willHandleInput = true;

        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

        selectionIndex = 0;
        UpdateView();
    }

    /// <summary>
    /// Input stays blocked for the 0.25 s fade; the completion callback then reloads bindings,
    /// enables the canvas, registers the listener and selects the first item.
    /// </summary>
    public void Show()
    {
        ReInput.players.GetPlayer(0).controllers.hasMouse = true; // マウスを有効
        willHandleInput = false;

        blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = true;
        blackBackgroundCanvasGroup.DOFade(1.0f, 0.25f).SetUpdate(true);
        canvasGroup.DOFade(1.0f, 0.25f).SetUpdate(true).OnComplete(() => {
            willHandleInput = true;

            ReInput.userDataStore.Load();
            
            canvas.enabled = true;

            Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

            selectionIndex = 0;
            UpdateView();
        });
    }
    /// <summary>
    /// Unlike Show, the canvas is enabled and the listener registered right away; only
    /// willHandleInput waits for the fade.
    /// </summary>
    public void ShowInTitle()
    {
        ReInput.players.GetPlayer(0).controllers.hasMouse = true; // マウスを有効

        // Set true only so the next UpdateView is not skipped, then cleared again until the fade
        // completes.
        willHandleInput = true;

        selectionIndex = 0;
        UpdateView();

        willHandleInput = false;

        blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = true;
        blackBackgroundCanvasGroup.DOFade(1.0f, 0.25f).SetUpdate(true);
        canvasGroup.DOFade(1.0f, 0.25f).SetUpdate(true).OnComplete(() => {
            willHandleInput = true;
        });

        ReInput.userDataStore.Load();

        canvas.enabled = true;

        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
    }
    /// <summary>
    /// Saves the bindings to the user data store, blocks input and unregisters from UI input.
    /// </summary>
    protected override void OnHide()
    {
        Debug.Log("ButtonBindingsViewController Disable");

        // データの保存.
        ReInput.userDataStore.Save();

        willHandleInput = false;

        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
    }

    /// <summary>
    /// Player 0 keeps the mouse only when player 1 does not have it. The optional done callback
    /// runs after the 0.25 s fade of this screen, while the canvas is disabled at once.
    /// </summary>
    public void Hide(System.Action done = null)
    {
        // マウス無効化(混在の時はPlayer1優先)
        ReInput.players.GetPlayer(0).controllers.hasMouse = !ReInput.players.GetPlayer(1).controllers.hasMouse;

        willHandleInput = false;

        blackBackgroundCanvasGroup.DOFade(0.0f, 0.25f).SetUpdate(true).OnComplete(() => {
            blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = false;
        });
        canvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(() => {
            if (done != null) done();
        });

        // Saves the current bindings and then reloads them from the store.
        ReInput.userDataStore.Save();
        ReInput.userDataStore.Load();

        canvas.enabled = false;

        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
    }

    /// <summary>
    /// Runs only while input is handled and the last active controller is not a joystick. Input
    /// stays blocked until the defaults reset finishes or the assignment dialog's callback runs.
    /// </summary>
    void listItem_OnMenuItemSubmit(ButtonBindingsListItem listItem)
    {
        if (!willHandleInput)
            return;

        if (ReInput.controllers.GetLastActiveControllerType() == ControllerType.Joystick)
            return;

        willHandleInput = false;
        selectionIndex = System.Array.IndexOf(listItems, listItem);
        AssignAction assignAction;
        // The key comes from the item's label, so the entry found is the AssignAction the item was
        // built with.
        actionsDictionary.TryGetValue(listItem.GetAction(), out assignAction);
        if(assignAction.action.name == "Defaults")
        {
            // Clears every PlayerPrefs key, then reloads default keyboard, mouse and joystick maps
            // for each player returned; passing true asks for the system player as well.
            PlayerPrefs.DeleteAll();
            foreach (var player in ReInput.players.GetPlayers(true)) {
                player.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
                player.controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
                player.controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
            }
            willHandleInput = true;
            UpdateView();
        }
        else
        {
            listItem.UpdateViewListening();
            // Marks the item as listening and opens the prompt; when the prompt reports back, the
            // coroutine restores input on a later frame.
            bindingsPrompt.ShowAssignmentDialog(I2.Loc.ScriptLocalization.Script.TITLE_PRESSANYBUTTON, assignAction, listItem, () =>
            {
                Debug.Log("ButtonBindingsViewController.ShowAssignmentDialog callback");

                StartCoroutine(OnAssibnmentCallback());
            });
        }

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
    }
    
    /// <summary>
    /// Static, so listeners hear about a rebind made from any instance of this screen.
    /// </summary>
    static public Relay OnAnyButtonBindingsChanged = new Relay();
    /// <summary>
    /// Briefly sets willHandleInput so UpdateView shows the new binding, then blocks input again
    /// across the one-frame wait.
    /// </summary>
    private IEnumerator OnAssibnmentCallback()
    {
        willHandleInput = true;
        UpdateView();
        willHandleInput = false;

        // ボタンDownを押した次のフレームで実行しないとbutton.Hideに入力が通るため遅延して実行
        yield return null;
        
        willHandleInput = true;
        OnAnyButtonBindingsChanged.Dispatch();
    }

    /// <summary>
    /// Skipped entirely while input is blocked. Otherwise it re-applies each item's stored action
    /// to refresh its binding text, marks only listItems[selectionIndex] as selected, then scrolls
    /// and redraws the back button.
    /// </summary>
    void UpdateView()
    {
        if (!willHandleInput)
        {
            return;
        }

        for (int i = 0; i < listItems.Length; i++)
        {
            var listItem = listItems[i];
            listItem.SetAction(listItem.GetAction(), listItem.GetId(), listItem.GetAssignAction());

            var selected = i == selectionIndex;
            listItem.SetSelected(selected);

            listItem.UpdateView();
        }

        ScrollToSelection();
        backButton.UpdateView();
    }

    /// <summary>
    /// The selected item gets first refusal; only input it does not consume moves the selection.
    /// Submit does nothing here because items report submits through OnMenuItemSubmit.
    /// </summary>
    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        if (!willHandleInput)
        {
            return;
        }

        if (listItems[selectionIndex].HandleInput(playerID, action))
            return;

        switch (action)
        {
            case UIInputActions.Up:
                selectionIndex = Mathf.Max(0, selectionIndex - 1);
                UpdateView();
                ScrollToSelection();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            case UIInputActions.Down:
                // Going down past the last item wraps to the middle item. With 15 items, moving
                // down from 14 gives 15, which becomes 15/2 = 7.
                selectionIndex = Mathf.Min(listItems.Length, selectionIndex + 1);
                if (selectionIndex == listItems.Length)
                    selectionIndex = listItems.Length / 2;
                UpdateView();
                ScrollToSelection();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            case UIInputActions.Left:
                // Moves back by Length/2+1, which is 8 with 15 items, to the same row in the
                // previous column. For example 10 goes to 2, and anything below 8 clamps to 0.
                selectionIndex = Mathf.Max(0, selectionIndex - listItems.Length/2-1);
                UpdateView();
                ScrollToSelection();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            case UIInputActions.Right:
                // Moves forward by 8 with 15 items, for example 3 goes to 11, clamped to the last
                // index 14.
                selectionIndex = Mathf.Min(listItems.Length-1, selectionIndex + listItems.Length/2+1);
                UpdateView();
                ScrollToSelection();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            case UIInputActions.Submit:
                break;
            case UIInputActions.Cancel:
                Close();
                break;
        }
    }

    void Close()
    {
        if (!willHandleInput)
            return;

        willHandleInput = false;

        OnClose.Dispatch();
    }

    /// <summary>
    /// Scrolls all three columns to the same normalized height taken from the overall index. With
    /// 15 items, index 0 gives 1 (top), 7 gives 0.5 and 14 gives 0 (bottom), each over 0.2 s of
    /// unscaled time.
    /// </summary>
    void ScrollToSelection()
    {
        scrollRect.DOVerticalNormalizedPos(1 - (selectionIndex / (float)(listItems.Length - 1)), 0.2f).SetUpdate(true);
        scrollRect1.DOVerticalNormalizedPos(1 - (selectionIndex / (float)(listItems.Length - 1)), 0.2f).SetUpdate(true);
        scrollRect2.DOVerticalNormalizedPos(1 - (selectionIndex / (float)(listItems.Length - 1)), 0.2f).SetUpdate(true);
    }
}

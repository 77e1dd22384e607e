/*
 * Runs the upgrade shop panel as a modal screen. Initialize wires the exit button, both per-player
 * detail views and the sub-panels, and SetUpgradePanelType picks the tab. Show pauses the game,
 * pushes input states, fades in and registers for UI input, and Hide undoes these in reverse.
 * While the panel is shown, OnUIInput routes input first to an open message panel, then to an open
 * confirmation panel, then to the grid, and finally treats Cancel or Exit as closing. The message
 * and confirmation panels fade in over the detail views, deactivating them once faded in and
 * reactivating them after fading out.
 */
using System;
using Cat;
using CatQuest;
using CatQuest.Data;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UpgradePanelViewControllerV2 : ComponentViewController, IUIInputListener, IGameModeListener
{
    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private UpgradeDetailViewController firstDetailView;
    [SerializeField]
    private UpgradeDetailViewController secondDetailView;
    [SerializeField]
    private UpgradeGridViewController gridViewController;

    [SerializeField]
    private GameObject singlePlayerIconGroup;
    [SerializeField]
    private Image player1Image;
    [SerializeField]
    private Image player2Image;

    [SerializeField]
    private UpgradeTabsViewController tabsViewController;

    [SerializeField]
    public Button exitButton;

    [SerializeField]
    private GoldCounter goldCounter;

    [SerializeField]
    private CanvasGroup sortButtonGroup;

    [SerializeField]
    private MessagePanelViewController messagePanel;
    [SerializeField]
    private UpgradeConfirmationPanelViewController confirmationPanel;

    [SerializeField]
    private GameObject[] enableOnActive;

    [SerializeField]
    private GameObject[] disableOnActive;
    
    TabType currentTabType;

    private UpgradePanelType merchant;

    /// <summary>
    /// True from ShowConfirmationPanel until a choice is made; while it is false, an open
    /// confirmation canvas swallows input without forwarding it.
    /// </summary>
    private bool isAwaitingConfirmation;

    /// <summary>
    /// Cleared by Show for runs with the NoUpgrades flag, which stops OnUIInput from passing input
    /// to the grid.
    /// </summary>
    private bool upgradeIsEnabled;

    void Awake()
    {
        // The panel starts hidden and non-interactive; Show fades it in.
        canvas.enabled = false;
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;

        // The exit button is hidden on the three listed platforms, leaving Cancel or Exit input as
        // the way out.
        if (Contexts.sharedInstance.config.platform.value == Platform.Switch || Contexts.sharedInstance.config.platform.value == Platform.XboxOne || Contexts.sharedInstance.config.platform.value == Platform.PS4)
        {
            exitButton.gameObject.SetActive(false);
        }
    }

    public void Initialize()
    {
        // The grid receives both detail views before they are initialized below.
        gridViewController.Initialize(firstDetailView, secondDetailView);
        
        exitButton.OnPointerClickAsRelay().AddListener(pointerEventData =>
        {
            // Only left clicks become an exit action, and that action is sent as player 0.
            if(pointerEventData.button == PointerEventData.InputButton.Left)
                Contexts.sharedInstance.input.CreateInputAction(0, InputActions.ClickUIExit);
        });

        goldCounter.Initialize();
        // The first view is always active; the second view's flag follows the game mode.
        firstDetailView.isActive = true;
        InitializeDetailViews();
        InitializeMessagePanel();
        InitializeConfirmationPanel();
        InitializeComponents();
    }

    void InitializeDetailViews()
    {
        firstDetailView.Initialize(this);
        // Upgrade clicks become input actions tagged with the view's player: 0 for the first view,
        // 1 for the second.
        firstDetailView.OnUpgradeButtonClick.AddListener(() =>
        {
            Contexts.sharedInstance.input.CreateInputAction(0, InputActions.ClickUIUpgrade);
        });
        secondDetailView.Initialize(this);
        secondDetailView.OnUpgradeButtonClick.AddListener(() =>
        {
            Contexts.sharedInstance.input.CreateInputAction(1, InputActions.ClickUIUpgrade);
        });
    }

    public void TearDown()
    {
        // Pairs with Initialize: the exit listeners are removed and the gold counter is torn down.
        exitButton.OnPointerClickAsRelay().RemoveAll(true);
        goldCounter.TearDown();
    }

    public void SetUpgradePanelType(UpgradePanelType merchant)
    {
        this.merchant = merchant;

        // ArcaneUniversity opens Spell, Hottdoggo opens Weapon and KitKat opens Armor; any other
        // value stores merchant but keeps the current tab.
        switch (merchant)
        {
            case UpgradePanelType.ArcaneUniversity:
                SetArcaneUniversityState();
                break;

            case UpgradePanelType.Hottdoggo:
                SetHottdogoState();
                break;

            case UpgradePanelType.KitKat:
                SetKitKatState();
                break;
        }
    }

    public void SetKitKatState()
    {
        SetPanelType(TabType.Armor);
    }

    public void SetHottdogoState()
    {
        SetPanelType(TabType.Weapon);
    }

    public void SetArcaneUniversityState()
    {
        SetPanelType(TabType.Spell);
    }

    void InitFaces()
    {
        // True only in TwoPlayer mode; that branch shows the second detail view and both player
        // faces.
        bool isSinglePlayer = Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;

        if (isSinglePlayer)
        {
            secondDetailView.gameObject.SetActive(true);
            player1Image.gameObject.SetActive(true);
            singlePlayerIconGroup.gameObject.SetActive(false);
            Sprite catIcon = Contexts.sharedInstance.gUI.gUIBase.value.catEquipIcon;
            Sprite dogIcon = Contexts.sharedInstance.gUI.gUIBase.value.dogEquipIcon;
            // The cat icon goes on player 1 when isPlayer1Cat is set, and the dog icon otherwise;
            // player 2 gets the other icon.
            if (Contexts.sharedInstance.gameState.isPlayer1Cat)
            {
                player1Image.sprite = catIcon;
                player2Image.sprite = dogIcon;
            }
            else
            {
                player1Image.sprite = dogIcon;
                player2Image.sprite = catIcon;
            }
        }
        else
        {
            // Otherwise the second view and the player 1 face are hidden, and the single-player
            // icon group is shown.
            secondDetailView.gameObject.SetActive(false);
            player1Image.gameObject.SetActive(false);
            singlePlayerIconGroup.gameObject.SetActive(true);
        }
    }

    public void Show()
    {
        // Pausing and pushing InputState.None first blocks input during the fade; the UI state is
        // pushed only when the fade completes.
        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

        canvas.enabled = true;

        // SetUpdate(true) runs the tween on unscaled time, so it still plays while the game is
        // paused.
        canvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnStart(() =>
        {
            canvas.enabled = true;
        }).OnComplete(() => {
            // Interaction, raycasts and the UI input state are enabled only once the panel is
            // fully visible.
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            EnableComponents();
        });

        Contexts.sharedInstance.input.ShowCursor();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.inventoryOpenedSFX);

        // Registering here makes OnUIInput receive input until Hide removes the listener.
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

        InitFaces();
        gridViewController.Activate();

        // Upgrades are off only when a mew game also has the NoUpgrades flag. In that case
        // SetUIState swaps the enableOnActive and disableOnActive objects.
        bool isMewGame = Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.NoUpgrades);

        upgradeIsEnabled = !isMewGame;

        SetUIState(!isMewGame);

        ActivateDetailViews();
    }

    public void Hide()
    {
        // Pops UI right away so input stops during the fade-out. The None state pushed by Show is
        // popped, and the game unpaused, only when the fade completes, which reverses Show's
        // order.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);

        canvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => {
            canvas.enabled = false;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            canvas.enabled = false;
            DisableComponents();
        });

        Contexts.sharedInstance.input.HideCursor();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.inventoryClosedSFX);
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        gridViewController.Deactivate();
    }

    private void SetUIState(bool active)
    {
        // Null entries are skipped, and each disableOnActive object gets the opposite state of the
        // enableOnActive ones.
        for (int i = 0, count = enableOnActive.Length; i < count; i++)
        {
            if (enableOnActive[i] != null)
            {
                enableOnActive[i].SetActive(active);
            }
        }
        
        for (int i = 0, count = disableOnActive.Length; i < count; i++)
        {
            if (disableOnActive[i] != null)
            {
                disableOnActive[i].SetActive(!active);
            }
        }
    }

    void IGameModeListener.OnGameMode(GameStateEntity entity, GameMode value)
    {
        // In two-player mode the second view is shown and refreshed, and otherwise it is hidden;
        // the first view is refreshed in both cases.
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            secondDetailView.isActive = true;
            secondDetailView.gameObject.SetActive(true);
            secondDetailView.UpdateView();
        }
        else
        {
            secondDetailView.isActive = false;
            secondDetailView.gameObject.SetActive(false);
        }

        firstDetailView.UpdateView();
    }

    private void RefreshSecondDetailViewActiveState()
    {
        // Sets only the flag; the object's visibility is handled by InitFaces and OnGameMode.
        secondDetailView.isActive = Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
    }
    
    void SetPanelType(TabType type)
    {
        RefreshSecondDetailViewActiveState();
        
        currentTabType = type;
        tabsViewController.ShowTab(currentTabType);
        gridViewController.SetTabType(currentTabType);

        // The sort buttons are hidden and unclickable on the Spell tab, and restored on every
        // other tab.
        if(type == TabType.Spell)
        {
            sortButtonGroup.alpha = 0;
            sortButtonGroup.blocksRaycasts = false;
        }
        else
        {
            sortButtonGroup.alpha = 1;
            sortButtonGroup.blocksRaycasts = true;
        }
    }

    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        // The order sets priority: an enabled message panel takes all input, then the confirmation
        // panel, then the grid.
        if (messagePanel.baseCanvas.enabled)
        {
            messagePanel.ProcessInput(playerID, action);
            return;
        }
        else if (confirmationPanel.baseCanvas.enabled)
        {
            // During the confirmation fade-out the flag is already false, so input in that window
            // is dropped.
            if (isAwaitingConfirmation)
            {
                confirmationPanel.ProcessInput(playerID, action);
            }
            return;
        }
        else if (upgradeIsEnabled)
        {
            // When the grid consumes the action, handling stops here; unhandled actions fall
            // through to the exit check.
            if (gridViewController.HandleInput(playerID, action))
            {
                return;
            }
        }

        // Reached when no panel is open and the grid did not consume the action, including when
        // upgrades are disabled, so Cancel or Exit still closes the panel.
        if (action == UIInputActions.Cancel || action == UIInputActions.Exit)
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideUpradePanel();
        }
    }
    
    void InitializeConfirmationPanel()
    {
        confirmationPanel.Initialize();
    }
    
    /// <summary>
    /// listeningPlayerID defaults to -1 and is passed to the confirmation panel unchanged.
    /// </summary>
    public void ShowEquipmentUpgradeConfirmation(EquipmentItemData itemData, Action<bool, int> callback, int listeningPlayerID = -1)
    {
        confirmationPanel.SetData(itemData, listeningPlayerID);
        ShowConfirmationPanel(callback);
    }
    
    public void ShowSpellUpgradeConfirmation(SpellData spellData, Action<bool, int> callback, int listeningPlayerID = -1)
    {
        confirmationPanel.SetData(spellData, listeningPlayerID);
        ShowConfirmationPanel(callback);
    }

    private void ShowConfirmationPanel(Action<bool, int> callback)
    {
        // Set before showing, so OnUIInput forwards input as soon as the canvas is enabled.
        isAwaitingConfirmation = true;
        
        confirmationPanel.Show(level =>
        { 
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
            // Confirm reports true with the chosen level, while cancel reports false with level 0
            // and shows the cursor again. Both play the button sound and invoke the callback
            // before the fade-out starts.
            callback.Invoke(true, level);
            HideConfirmationPanel();
        },
        () =>
        { 
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
            callback.Invoke(false, 0);
            Contexts.sharedInstance.input.ShowCursor();
            HideConfirmationPanel();
        });
        
        Contexts.sharedInstance.input.ShowCursor();

        // Reset to transparent so each showing fades from 0. The canvas is enabled only when the
        // tween starts, and the detail views are deactivated only after it completes.
        confirmationPanel.baseCanvasGroup.alpha = 0;
        confirmationPanel.baseCanvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnStart(() =>
        {
            confirmationPanel.baseCanvas.enabled = true;
        }).OnComplete(DeactivateDetailViews);
    }

    private void HideConfirmationPanel()
    {
        isAwaitingConfirmation = false;

        confirmationPanel.baseCanvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            confirmationPanel.baseCanvas.enabled = false;
            // The detail views come back only after the panel has fully faded out.
            ActivateDetailViews();
        });
    }
    
    void InitializeMessagePanel()
    {
        messagePanel.Initialize();
        // The hide request is answered at once by invoking the supplied callback.
        messagePanel.OnHidePanel.AddListener((_, hidePanelCallback) =>
        {
            hidePanelCallback();
        }); 
    }

    public void ShowMessagePanel(string[] messages, Action callback, Sprite image = null)
    {
        messagePanel.SetData(messages, image);
        // On close, the panel starts fading out and the caller's callback runs without waiting for
        // the fade.
        messagePanel.AddPanelCloseCallback(() =>
        {
            HideMessagePanel();
            callback();
        });
        
        messagePanel.baseCanvasGroup.alpha = 0;
        messagePanel.baseCanvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnStart(() =>
        {
            messagePanel.baseCanvas.enabled = true;
        }).OnComplete(DeactivateDetailViews);

        messagePanel.Show();
    }

    private void HideMessagePanel()
    {
        messagePanel.baseCanvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            messagePanel.baseCanvas.enabled = false;
            ActivateDetailViews();
        });
    }

    /// <summary>
    /// The panel stops taking raycasts at once and fades out while gUIBase shows the item. When
    /// that view's callback fires, the panel fades back in and the caller's callback runs
    /// immediately, not after the fade.
    /// </summary>
    public void ShowItem(EquipmentItemData data, Action callback)
    {
        Contexts.sharedInstance.input.HideCursor();
        canvasGroup.blocksRaycasts = false;
        canvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            // The canvas is disabled only after the fade-out finishes.
            canvas.enabled = false;
        });
        
        Contexts.sharedInstance.gUI.gUIBase.value.ShowItem(data, () =>
        {
            canvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnStart(() =>
            {
                canvas.enabled = true;
                canvasGroup.blocksRaycasts = true;
            });
            callback();
        });
    }

    /// <summary>
    /// Follows the same sequence as ShowItem, using the spell view.
    /// </summary>
    public void ShowSpell(SpellData data, Action callback)
    {
        Contexts.sharedInstance.input.HideCursor();
        canvasGroup.blocksRaycasts = false;
        canvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            canvas.enabled = false;
        });
        
        Contexts.sharedInstance.gUI.gUIBase.value.ShowSpell(data, () =>
        {
            canvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnStart(() =>
            {
                canvas.enabled = true;
                canvasGroup.blocksRaycasts = true;
            });
            callback();
        });
    }

    /// <summary>
    /// Called by Show and after a message or confirmation panel finishes fading out.
    /// </summary>
    void ActivateDetailViews()
    {
        firstDetailView.Activate();
        secondDetailView.Activate();
    }

    /// <summary>
    /// Called when a message or confirmation panel finishes fading in.
    /// </summary>
    void DeactivateDetailViews()
    {
        firstDetailView.Deactivate();
        secondDetailView.Deactivate();
    }
}

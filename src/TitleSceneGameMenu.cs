/*
 * Runs the title screen's main menu. It builds a list of menu item views filtered by save status
 * and platform, moves one highlighted index through that list on Up/Down input or pointer hover,
 * and sends each item's submit to a sub-screen or to the start-game callback. Initialize must run
 * before any other call, because it wires the listeners, builds menuItems and prepares the panels;
 * TearDown removes those listeners. Opening a sub-screen calls Deactivate, so HandleInput swallows
 * input until that screen's close listener calls Activate. Deleting a save rebuilds the list
 * through RefreshMenuAndView and keeps the same entry highlighted.
 */
#define ENABLE_LOGGING

using System;
using System.Collections;
using System.Collections.Generic;
using AppleNativePlugin;
using AppleNativePlugin.GameKit;
using DG.Tweening;
using UnityEngine;

public class TitleSceneGameMenu : MonoBehaviour, IInputHandler
{
	[Header("[ Game Menu ]")]
	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private TitleSceneMenuItemView continueMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView newGamePlusMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView newGameMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView loadGameMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView mewGamePlusMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView mewGameMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView optionsMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView quitMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView creditsMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView followMenuItem;

	[SerializeField]
	private TitleSceneMenuItemView syncMenuItem;

	[SerializeField]
	private SavedGameSlotSelectViewController savedGameSlotSelect;

	[SerializeField]
	private GameOptionsViewController gameOptions;

	[SerializeField]
	private CreditsViewController credits;

	[SerializeField]
	private MessagePanelViewController messagePanel;

	[SerializeField]
	private SocialMediaViewController socialMediaViewController;

	[Header("[ Sync ]")]
	[SerializeField]
	private Canvas syncPanelCanvas;

	[SerializeField]
	private CanvasGroup syncPanelCanvasGroup;

	[SerializeField]
	private SyncPanel syncPanel;

	/// <summary>
	/// Navigation order of the visible entries. RefreshMenu clears it and rebuilds it without the
	/// hidden items, so any index into it is only valid until the next rebuild.
	/// </summary>
	private List<TitleSceneMenuItemView> menuItems;

	private List<string> saveGamePaths = new List<string>
	{
		Constants.Paths.SavedGame1,
		Constants.Paths.SavedGame2,
		Constants.Paths.SavedGame3
	};

	/// <summary>
	/// Index into menuItems of the highlighted entry. Under touch input it is -1, which UpdateView
	/// sets, and nothing is highlighted.
	/// </summary>
	private int selectionIndex;

	/// <summary>
	/// True from Deactivate until Activate. While it is set, HandleInput reports every action as
	/// consumed without acting on it, so a sub-screen can own the input.
	/// </summary>
	private bool inputHandledBySubMenus;

	/// <summary>
	/// Supplied by Initialize and called by StartGame with whether the intro should play.
	/// </summary>
	private Action<bool> startGame;

	private TitleScene titleSceneRef;

	private RectTransform rectTransform;

	private InputContext inputContext;

	/// <summary>
	/// Single-element array reused on every showing; it is filled with the localized text just
	/// before the message panel opens.
	/// </summary>
	private string[] mewGameComingSoonMessage = new string[1];

	/// <summary>
	/// Starts transparent, non-interactive and at x = 80. This is the same spot Hide tweens to, so
	/// the first Show slides in from there to -40.
	/// </summary>
	private void Awake()
	{
		inputContext = Contexts.sharedInstance.input;
		rectTransform = base.transform as RectTransform;
		canvasGroup.alpha = 0f;
		canvasGroup.blocksRaycasts = (canvasGroup.interactable = false);
		rectTransform.anchoredPosition = new Vector2(80f, 20f);
	}

	/// <summary>
	/// The list built below is immediately cleared and refilled by RefreshMenu. The hover listeners
	/// are still attached to all eleven items, including ones that RefreshMenu then removes.
	/// </summary>
	public void Initialize(Action<bool> startGame, TitleScene titleSceneRef)
	{
		this.startGame = startGame;
		this.titleSceneRef = titleSceneRef;
		continueMenuItem.OnMenuItemSubmit.AddListener(continueMenuItem_OnMenuItemSubmit);
		mewGamePlusMenuItem.OnMenuItemSubmit.AddListener(mewGamePlusMenuItem_OnMenuItemSubmit);
		mewGameMenuItem.OnMenuItemSubmit.AddListener(mewGameMenuItem_OnMenuItemSubmit);
		newGamePlusMenuItem.OnMenuItemSubmit.AddListener(newGamePlusMenuItem_OnMenuItemSubmit);
		newGameMenuItem.OnMenuItemSubmit.AddListener(newGameMenuItem_OnMenuItemSubmit);
		loadGameMenuItem.OnMenuItemSubmit.AddListener(loadGameMenuItem_OnMenuItemSubmit);
		optionsMenuItem.OnMenuItemSubmit.AddListener(optionsMenuItem_OnMenuItemSubmit);
		quitMenuItem.OnMenuItemSubmit.AddListener(quitMenuItem_OnMenuItemSubmit);
		syncMenuItem.OnMenuItemSubmit.AddListener(syncMenuItem_OnMenuItemSubmit);
		creditsMenuItem.OnMenuItemSubmit.AddListener(creditsMenuItem_OnMenuItemSubmit);
		followMenuItem.OnMenuItemSubmit.AddListener(followMenuItem_OnMenuItemSubmit);
		savedGameSlotSelect.OnSlotDelete.AddListener(savedGameSlotSelect_OnSlotDelete);
		menuItems = new List<TitleSceneMenuItemView>
		{
			continueMenuItem, mewGamePlusMenuItem, mewGameMenuItem, newGamePlusMenuItem, newGameMenuItem, loadGameMenuItem, optionsMenuItem, creditsMenuItem, followMenuItem, syncMenuItem,
			quitMenuItem
		};
		foreach (TitleSceneMenuItemView item in menuItems)
		{
			// IndexOf runs at hover time rather than using a captured index, so the position stays
			// correct after RefreshMenu removes entries ahead of this item. Hover is ignored
			// unless the input state is UI.
			item.OnPointerEnterRelay.AddListener(delegate
			{
				if (Contexts.sharedInstance.input.inputState.value == InputState.UI)
				{
					selectionIndex = menuItems.IndexOf(item);
					UpdateView();
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				}
			});
		}
		// Must come after menuItems exists, because RefreshMenu clears and refills that list.
		RefreshMenu();
		canvasGroup.alpha = 0f;
		canvasGroup.blocksRaycasts = (canvasGroup.interactable = false);
		gameOptions.Initialize();
		InitializeSyncPanel();
		InitializeMessagePanel();
		UpdateView();
	}

	/// <summary>
	/// Undoes Initialize. The hover delegates are anonymous and cannot be removed one by one, so
	/// each relay is cleared with RemoveAll.
	/// </summary>
	public void TearDown()
	{
		continueMenuItem.OnMenuItemSubmit.RemoveListener(continueMenuItem_OnMenuItemSubmit);
		mewGamePlusMenuItem.OnMenuItemSubmit.RemoveListener(mewGamePlusMenuItem_OnMenuItemSubmit);
		mewGameMenuItem.OnMenuItemSubmit.RemoveListener(mewGameMenuItem_OnMenuItemSubmit);
		newGamePlusMenuItem.OnMenuItemSubmit.RemoveListener(newGamePlusMenuItem_OnMenuItemSubmit);
		newGameMenuItem.OnMenuItemSubmit.RemoveListener(newGameMenuItem_OnMenuItemSubmit);
		loadGameMenuItem.OnMenuItemSubmit.RemoveListener(loadGameMenuItem_OnMenuItemSubmit);
		optionsMenuItem.OnMenuItemSubmit.RemoveListener(optionsMenuItem_OnMenuItemSubmit);
		quitMenuItem.OnMenuItemSubmit.RemoveListener(quitMenuItem_OnMenuItemSubmit);
		syncMenuItem.OnMenuItemSubmit.RemoveListener(syncMenuItem_OnMenuItemSubmit);
		creditsMenuItem.OnMenuItemSubmit.RemoveListener(creditsMenuItem_OnMenuItemSubmit);
		followMenuItem.OnMenuItemSubmit.RemoveListener(followMenuItem_OnMenuItemSubmit);
		savedGameSlotSelect.OnSlotDelete.RemoveListener(savedGameSlotSelect_OnSlotDelete);
		foreach (TitleSceneMenuItemView menuItem in menuItems)
		{
			menuItem.OnPointerEnterRelay.RemoveAll();
		}
		gameOptions.Teardown();
	}

	/// <summary>
	/// Checks in priority order: an open message panel takes all input, then a sub-screen blocks
	/// it, then the highlighted item may consume it, and only then do Up and Down move the
	/// highlight. Both directions wrap; with 8 items, Up at 0 gives 7 and Down at 7 gives (7 + 1) %
	/// 8 = 0. Any other action returns false so the caller can handle it.
	/// </summary>
	public bool HandleInput(int playerId, UIInputActions action)
	{
		if (messagePanel.baseCanvas.enabled)
		{
			messagePanel.ProcessInput(playerId, action);
			return true;
		}
		if (inputHandledBySubMenus)
		{
			return true;
		}
		// The >= 0 guard covers touch mode, where selectionIndex is -1 and no item is highlighted.
		if (selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerId, action))
		{
			return true;
		}
		switch (action)
		{
		case UIInputActions.Up:
			// Starting from -1 this gives -2, which the following UpdateView resets to -1 under
			// touch input or clamps to 0 otherwise.
			selectionIndex = ((selectionIndex == 0) ? (menuItems.Count - 1) : (selectionIndex - 1));
			UpdateView();
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
			return true;
		case UIInputActions.Down:
			selectionIndex = (selectionIndex + 1) % menuItems.Count;
			UpdateView();
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Resets the highlight to the top entry. It then fades in and slides to x = -40 over 0.25 s
	/// with independent update, so the tweens run even when Time.timeScale is 0. Passing
	/// ignoreAccessPoint leaves the GameKit access point as it is.
	/// </summary>
	public void Show()
	{
		selectionIndex = 0;
		UpdateView();
		canvasGroup.blocksRaycasts = (canvasGroup.interactable = true);
		canvasGroup.DOKill();
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(isIndependentUpdate: true);
		rectTransform.DOKill();
		rectTransform.DOAnchorPosX(-40f, 0.25f).SetUpdate(isIndependentUpdate: true);
		Activate(ignoreAccessPoint: true);
	}

	/// <summary>
	/// Mirrors Show, but with a quicker 0.15 s exit back to x = 80.
	/// </summary>
	public void Hide()
	{
		canvasGroup.blocksRaycasts = (canvasGroup.interactable = false);
		canvasGroup.DOKill();
		canvasGroup.DOFade(0f, 0.15f).SetUpdate(isIndependentUpdate: true);
		rectTransform.DOKill();
		rectTransform.DOAnchorPosX(80f, 0.15f).SetUpdate(isIndependentUpdate: true);
		Deactivate(ignoreAccessPoint: true);
	}

	/// <summary>
	/// Sub-screen close handlers call this with the default false, so closing one also shows the
	/// GameKit access point again; only Show passes true.
	/// </summary>
	public void Activate(bool ignoreAccessPoint = false)
	{
		foreach (TitleSceneMenuItemView menuItem in menuItems)
		{
			menuItem.Activate();
		}
		inputHandledBySubMenus = false;
		if (!ignoreAccessPoint)
		{
			SharedManager<GameKitManager>.Instance.SetAccessPointActive(isActive: true);
		}
	}

	/// <summary>
	/// Sub-screens call this with the default false, which also hides the GameKit access point
	/// while they are open.
	/// </summary>
	public void Deactivate(bool ignoreAccessPoint = false)
	{
		foreach (TitleSceneMenuItemView menuItem in menuItems)
		{
			menuItem.Deactivate();
		}
		inputHandledBySubMenus = true;
		if (!ignoreAccessPoint)
		{
			SharedManager<GameKitManager>.Instance.SetAccessPointActive(isActive: false);
		}
	}

	public void UpdateView()
	{
		// Under touch input the index is forced to -1. Otherwise it is clamped into range, so
		// index 9 after the list shrinks to 6 entries becomes 5.
		selectionIndex = ((inputContext.inputSystemType.value == InputSystemType.Touch) ? (-1) : Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1));
		for (int i = 0; i < menuItems.Count; i++)
		{
			menuItems[i].SetSelected(selectionIndex == i);
			menuItems[i].UpdateView();
		}
		// Also refreshes the options and slot-select views, so one call updates everything this
		// menu owns.
		gameOptions.UpdateView();
		savedGameSlotSelect.UpdateView();
	}

	/// <summary>
	/// Sets the most recently modified local save before starting. With no save, it starts without
	/// calling SetSavedGame.
	/// </summary>
	private void continueMenuItem_OnMenuItemSubmit()
	{
		SavedGame latestSavedGame = GetLatestSavedGame();
		if (latestSavedGame != null)
		{
			Contexts.sharedInstance.gameState.SetSavedGame(latestSavedGame);
		}
		StartGame();
	}

	/// <summary>
	/// Shared by every new-game mode. Both events are cleared first, so listeners left by an
	/// earlier opening in another mode do not fire as well. Only plain NewGame asks StartGame to
	/// play the intro.
	/// </summary>
	private void newGame(SavedGameSlotSelectViewController.Mode gameMode)
	{
		savedGameSlotSelect.OnSlotSubmit.RemoveAll();
		savedGameSlotSelect.OnClose.RemoveAll();
		bool willShowIntro = gameMode == SavedGameSlotSelectViewController.Mode.NewGame;
		savedGameSlotSelect.OnSlotSubmit.AddListener(delegate
		{
			savedGameSlotSelect.Hide();
			StartGame(willShowIntro);
		});
		savedGameSlotSelect.OnClose.AddListener(delegate
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			savedGameSlotSelect.Hide();
			Activate();
		});
		// Passes no slot exclusion to the selector.
		savedGameSlotSelect.SetMode(gameMode, SavedGameSlotSelectViewController.ExcludeSlotType.None);
		savedGameSlotSelect.Show();
		Deactivate();
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
	}

	private void newGamePlusMenuItem_OnMenuItemSubmit()
	{
		bool allowContinue;
		bool doesNewGameExist;
		bool doesMewGameExist;
		bool mewGamePlusState;
		// Only mewGamePlusState is used here. RefreshMenu uses the same flag to set this button's
		// Disabled look, but the entry stays navigable, so the submit is checked again here.
		SavedGameHelper.GetSaveStatus(out allowContinue, out doesNewGameExist, out doesMewGameExist, out mewGamePlusState);
		if (!mewGamePlusState)
		{
			newGamePlusMenuItem.PlayNegativeSubmit();
		}
		else
		{
			newGame(SavedGameSlotSelectViewController.Mode.NewGamePlus);
		}
	}

	private void newGameMenuItem_OnMenuItemSubmit()
	{
		newGame(SavedGameSlotSelectViewController.Mode.NewGame);
	}

	/// <summary>
	/// Same flow as newGame, but in Load mode, and the chosen slot starts without the intro.
	/// </summary>
	private void loadGameMenuItem_OnMenuItemSubmit()
	{
		savedGameSlotSelect.OnSlotSubmit.RemoveAll();
		savedGameSlotSelect.OnClose.RemoveAll();
		savedGameSlotSelect.OnSlotSubmit.AddListener(delegate
		{
			savedGameSlotSelect.Hide();
			StartGame();
		});
		savedGameSlotSelect.OnClose.AddListener(delegate
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			savedGameSlotSelect.Hide();
			Activate();
		});
		savedGameSlotSelect.SetMode(SavedGameSlotSelectViewController.Mode.Load, SavedGameSlotSelectViewController.ExcludeSlotType.None);
		savedGameSlotSelect.Show();
		Deactivate();
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
	}

	/// <summary>
	/// Gated by scanning the local saves in HasCompletedMewGame, not by the doesMewGameExist flag
	/// that sets this button's look in RefreshMenu.
	/// </summary>
	private void mewGamePlusMenuItem_OnMenuItemSubmit()
	{
		if (!HasCompletedMewGame())
		{
			mewGamePlusMenuItem.PlayNegativeSubmit();
		}
		else
		{
			newGame(SavedGameSlotSelectViewController.Mode.MewGamePlus);
		}
	}

	private void mewGameMenuItem_OnMenuItemSubmit()
	{
		// When the feature flag is off, the menu shows the coming-soon message instead. Deactivate
		// blocks menu input until the panel's close callback calls Activate.
		if (!Contexts.sharedInstance.framework.features.value.HasFlag(Features.MewGame))
		{
			mewGameComingSoonMessage[0] = global::I2.Loc.ScriptLocalization.Script.COMINGSOON;
			ShowMessagePanel(mewGameComingSoonMessage, delegate
			{
				Activate();
			});
			Deactivate();
		}
		else
		{
			newGame(SavedGameSlotSelectViewController.Mode.MewGame);
		}
	}

	/// <summary>
	/// The close listener is replaced on every opening so that only one Activate runs per close.
	/// </summary>
	private void optionsMenuItem_OnMenuItemSubmit()
	{
		gameOptions.OnClose.RemoveAll();
		gameOptions.OnClose.AddListener(delegate
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			gameOptions.Hide();
			Activate();
		});
		Deactivate();
		gameOptions.Show();
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
	}

	private void quitMenuItem_OnMenuItemSubmit()
	{
		Application.Quit();
	}

	private void syncMenuItem_OnMenuItemSubmit()
	{
		StartCoroutine(RefreshCloudSavedGames());
	}

	/// <summary>
	/// The close listener here only plays a sound and reactivates; the Hide call is left to the
	/// credits controller.
	/// </summary>
	private void creditsMenuItem_OnMenuItemSubmit()
	{
		credits.OnClose.RemoveAll();
		credits.OnClose.AddListener(delegate
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			Activate();
		});
		Deactivate();
		credits.Show();
	}

	private void followMenuItem_OnMenuItemSubmit()
	{
		socialMediaViewController.OnClose.RemoveAll();
		socialMediaViewController.OnClose.AddListener(delegate
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			Activate();
		});
		Deactivate();
		socialMediaViewController.Show();
	}

	/// <summary>
	/// Calls MediumRumble with 0 and then 1 before invoking the start-game callback.
	/// </summary>
	private void StartGame(bool showIntro = false)
	{
		SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(0);
		SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(1);
		startGame(showIntro);
	}

	/// <summary>
	/// Uses a strict &gt; comparison, so when two saves have the same date the one earlier in the
	/// list wins. Null slots are skipped, and the result is null when no slot holds a save.
	/// </summary>
	private SavedGame GetLatestSavedGame()
	{
		DateTime dateTime = DateTime.MinValue;
		SavedGame result = null;
		foreach (SavedGame localSavedGame in SavedGameHelper.localSavedGames)
		{
			if (localSavedGame != null && localSavedGame.metadata.modificationDate > dateTime)
			{
				dateTime = localSavedGame.metadata.modificationDate;
				result = localSavedGame;
			}
		}
		return result;
	}

	/// <summary>
	/// Keeps the sync overlay disabled and invisible until a sync starts.
	/// </summary>
	private void InitializeSyncPanel()
	{
		syncPanelCanvas.enabled = false;
		syncPanelCanvasGroup.alpha = 0f;
		syncPanelCanvasGroup.blocksRaycasts = (syncPanelCanvasGroup.interactable = false);
	}

	/// <summary>
	/// Coroutine started by the Sync entry. It deactivates the menu, shows the sync panel animation
	/// for a fixed 7 s, starts fading the panel out, and then fetches cloud saves. The menu is only
	/// reactivated inside the CheckForConflicts callback. These fades have no SetUpdate call,
	/// unlike those in Show and Hide, and WaitForSeconds uses scaled time.
	/// </summary>
	private IEnumerator RefreshCloudSavedGames()
	{
		Deactivate();
		syncPanelCanvas.enabled = true;
		syncPanelCanvasGroup.blocksRaycasts = (syncPanelCanvasGroup.interactable = true);
		syncPanelCanvasGroup.DOKill();
		syncPanelCanvasGroup.DOFade(1f, 0.25f);
		syncPanel.StartAnimation();
		yield return new WaitForSeconds(7f);
		syncPanel.StopAnimation();
		syncPanelCanvasGroup.DOFade(0f, 0.25f).OnComplete(delegate
		{
			// The canvas is disabled only once the fade finishes, so the panel does not vanish
			// abruptly.
			syncPanelCanvas.enabled = false;
		});
		SingletonMonoBehaviour<CloudServiceManager>.Instance.FetchSavedGames();
		SingletonMonoBehaviour<CloudServiceManager>.Instance.CheckForConflicts(delegate
		{
			Debug.Log("Conflicts resolved.");
			Activate();
		});
	}

	/// <summary>
	/// The hide listener runs the supplied callback at once, so the panel finishes hiding without
	/// any delay added here; the visible fade-out is done by HideMessagePanel.
	/// </summary>
	private void InitializeMessagePanel()
	{
		messagePanel.Initialize();
		messagePanel.OnHidePanel.AddListener(delegate(BasePanelViewController _, TweenCallback hidePanelCallback)
		{
			hidePanelCallback();
		});
	}

	/// <summary>
	/// Enables the canvas and sets alpha to 0 before the fade, so the panel appears smoothly.
	/// Because HandleInput checks baseCanvas.enabled, input goes to the panel from this moment.
	/// When the panel closes, it hides and then runs the caller's callback.
	/// </summary>
	private void ShowMessagePanel(string[] messages, Action callback, Sprite image = null)
	{
		messagePanel.baseCanvas.enabled = true;
		messagePanel.baseCanvasGroup.alpha = 0f;
		messagePanel.baseCanvasGroup.DOFade(1f, 0.25f).SetUpdate(isIndependentUpdate: true);
		messagePanel.SetData(messages, image);
		messagePanel.AddPanelCloseCallback(delegate
		{
			HideMessagePanel();
			callback();
		});
		messagePanel.Show();
	}

	/// <summary>
	/// The canvas stays enabled until the 0.25 s fade completes, so HandleInput keeps sending input
	/// to the panel during the fade.
	/// </summary>
	private void HideMessagePanel()
	{
		messagePanel.baseCanvasGroup.DOFade(0f, 0.25f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			messagePanel.baseCanvas.enabled = false;
		});
	}

	/// <summary>
	/// Rebuilds the full list in its fixed order, then removes entries by save status and platform.
	/// For example, on iOS with no saves, Continue, Load, the three Mew/New Game Plus entries and
	/// Quit are removed, leaving New Game, Options, Credits, Follow and Sync.
	/// </summary>
	private void RefreshMenu()
	{
		menuItems.Clear();
		menuItems.Add(continueMenuItem);
		menuItems.Add(mewGamePlusMenuItem);
		menuItems.Add(mewGameMenuItem);
		menuItems.Add(newGamePlusMenuItem);
		menuItems.Add(newGameMenuItem);
		menuItems.Add(loadGameMenuItem);
		menuItems.Add(optionsMenuItem);
		menuItems.Add(creditsMenuItem);
		menuItems.Add(followMenuItem);
		menuItems.Add(syncMenuItem);
		menuItems.Add(quitMenuItem);
		bool allowContinue;
		bool doesNewGameExist;
		bool doesMewGameExist;
		bool mewGamePlusState;
		SavedGameHelper.GetSaveStatus(out allowContinue, out doesNewGameExist, out doesMewGameExist, out mewGamePlusState);
		if (!allowContinue)
		{
			loadGameMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(loadGameMenuItem);
			continueMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(continueMenuItem);
		}
		else
		{
			continueMenuItem.gameObject.SetActive(value: true);
			loadGameMenuItem.gameObject.SetActive(value: true);
		}
		if (!doesNewGameExist)
		{
			mewGameMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(mewGameMenuItem);
			newGamePlusMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(newGamePlusMenuItem);
			mewGamePlusMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(mewGamePlusMenuItem);
		}
		else
		{
			mewGameMenuItem.gameObject.SetActive(value: true);
			newGamePlusMenuItem.gameObject.SetActive(value: true);
			mewGamePlusMenuItem.gameObject.SetActive(value: true);
			// A Disabled state only changes how the entry looks; it stays in menuItems and its
			// submit handler decides what happens.
			mewGamePlusMenuItem.SetState(doesMewGameExist ? ButtonState.Default : ButtonState.Disabled);
		}
		newGamePlusMenuItem.SetState(mewGamePlusState ? ButtonState.Default : ButtonState.Disabled);
		Platform platform = Contexts.sharedInstance.config.platform.value;
		if (platform == Platform.MacOS)
		{
			// On macOS the panel is taller when the extra new-game entries are shown: 650 instead
			// of 550.
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, doesNewGameExist ? 650 : 550);
		}
		if (platform == Platform.Switch || platform == Platform.PS4 || platform == Platform.XboxOne || platform == Platform.tvOS)
		{
			followMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(followMenuItem);
		}
		if (platform != Platform.iOS && platform != Platform.MacOS && platform != Platform.tvOS)
		{
			syncMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(syncMenuItem);
		}
		// Quit is hidden on consoles, iOS, tvOS and Windows exhibition builds; everywhere else it
		// stays.
		if (platform == Platform.PS4 || platform == Platform.Switch || platform == Platform.XboxOne || platform == Platform.iOS || platform == Platform.tvOS || (platform == Platform.Windows && Contexts.sharedInstance.config.gameConfig.value.isExhibitionBuild))
		{
			quitMenuItem.gameObject.SetActive(value: false);
			menuItems.Remove(quitMenuItem);
		}
		SavedSettings savedSettings = Contexts.sharedInstance.framework.savedSettings.value;
		// Without a new game, the key art index is reset to 0.
		savedSettings.keyartIndex = (doesNewGameExist ? savedSettings.keyartIndex : 0);
		savedSettings.Save();
	}

	/// <summary>
	/// Runs the same rebuild as after a slot is deleted.
	/// </summary>
	private void Instance_OnReconcileComplete()
	{
		RefreshMenuAndView();
	}

	/// <summary>
	/// True as soon as any save is a Mew Game that is either New Game Plus or completed; the loop
	/// stops at the first match.
	/// </summary>
	private bool HasCompletedMewGame()
	{
		List<SavedGame> localSavedGames = SavedGameHelper.localSavedGames;
		bool result = false;
		for (int i = 0; i < localSavedGames.Count; i++)
		{
			SavedGame savedGame = localSavedGames[i];
			if (savedGame != null && savedGame.isMewGame && (savedGame.isNewGamePlus || savedGame.IsMewGameCompleted))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The deleted path is not used; the whole menu is rebuilt from the current save status.
	/// </summary>
	private void savedGameSlotSelect_OnSlotDelete(string path)
	{
		RefreshMenuAndView();
	}

	private void RefreshMenuAndView()
	{
		// With a mouse, UpdateView has set selectionIndex to -1, so there is no current item to
		// look up and the list is only rebuilt. Otherwise the selected item is remembered
		// before RefreshMenu rebuilds the list, so the same entry stays highlighted at its new
		// position.
		if (selectionIndex != -1)
		{
			TitleSceneMenuItemView currentMenuItem = menuItems[selectionIndex];
			RefreshMenu();
			// Compares by reference. If the item was just removed, for example Continue after the
			// last save was deleted, newIndex is -1 and the selection falls back to the first entry.
			int newIndex = menuItems.FindIndex((TitleSceneMenuItemView x) => x == currentMenuItem);
			if (newIndex != -1)
			{
				selectionIndex = newIndex;
			}
			else
			{
				selectionIndex = 0;
			}
		}
		else
		{
			RefreshMenu();
		}
		UpdateView();
		// Runs after RefreshMenu, which may have reset keyartIndex to 0, so the key art follows
		// the saved setting.
		titleSceneRef.RefreshKeyArt();
	}
}

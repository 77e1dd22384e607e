/*
 * Drives the save-slot screen used to start a new game, load a game, start the plus and Mew
 * variants, or pick an occupied slot for a caller. The slot list and paths are read straight from
 * SavedGameHelper's shared lists, so every redraw shows whatever that helper holds at that moment.
 * A slot submit is routed by the current Mode into a chain of nested panel callbacks (difficulty,
 * meowdifier picker, level and equipment, confirmations), and a GameFlowArg gathers the choices
 * along the way. The chain ends in SelectSaveSlotCompleted, which writes the game-state context
 * and dispatches OnSlotSubmit. OnShow and OnHide pair up the input listener, the panel setup and
 * the relay listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;
using Entitas;
using Sigtrap.Relays;
using Gardaro.UI.Controls;
using Gardaro;
using CatQuest.Game.Inventory.UI;
using CatQuest.Game.Meowdifier.UI;
using Gardaro.Localization;
using CatQuest;

/// <summary>
/// Implements IUIInputListener so it receives menu actions while it is registered in OnShow.
/// Pointer input arrives through the relays hooked up in DoAwake and InitializeInterface.
/// </summary>
public class SavedGameSlotSelectViewController : BaseViewController, IUIInputListener {
	/// <summary>
	/// Tested as bit flags by HasExcludeSlotFlag. MewGame is the only exclusion: it greys out Mew
	/// saves in the list and makes SubmitNonEmpty refuse them.
	/// </summary>
	public enum ExcludeSlotType {
		None = 0,
		MewGame = 1,
	}

	/// <summary>
	/// Set through SetMode. It picks the title, the menu state, the instruction text, which slots
	/// are greyed or blue, whether delete is offered and which submit handler runs.
	/// </summary>
	public enum Mode {
		NewGame,
		Load,
		NewGamePlus,
		MewGame,
		MewGamePlus,
		SelectNonEmpty
	}

	/// <summary>
	/// Carries the slot and the player's choices through the nested panel callbacks until
	/// SelectSaveSlotCompleted reads them. Only the fields the target mode needs are filled, for
	/// example difficulty for NewGame and level for the plus modes.
	/// </summary>
	private class GameFlowArg {
		public int slotIndex;
		public int level;
		public SavedGame savedGame;
		public Mode targetMode;
		public MewGameFlags selectedMeowdifiers;
		public GameDifficulty difficulty;
	}

	/// <summary>
	/// Read-through views of SavedGameHelper's static lists. Entry i in each matches slot view i.
	/// </summary>
	private List<SavedGame> localSavedGames { get { return SavedGameHelper.localSavedGames; } }
	private string[] gameSlotPaths { get { return SavedGameHelper.savedGamePaths; } }

	/// <summary>
	/// OnSlotSubmit carries the path of the save that was chosen or started. OnClose fires on
	/// cancel or on the back button, and OnSlotDelete carries the path of the deleted save.
	/// </summary>
	public Relay<string> OnSlotSubmit = new Relay<string>();
	public Relay OnClose = new Relay();
	public Relay<string> OnSlotDelete = new Relay<string>();

	[SerializeField] private TextMeshProUGUI title;
	/// <summary>
	/// Slot views in display order. The input code treats entries 0 to 2 as the first page and 3
	/// onward as the second.
	/// </summary>
	[SerializeField] private List<SaveFileInfoPanel_SavedGame> savedGameSlotViews;
	[SerializeField] private ConfirmationPanelViewController confirmationPanel;
	[SerializeField] private NewGamePlusConfirmationPanelViewController newGamePlusConfirmationPanel;
	[SerializeField] private GameDifficultySelectPanelViewController gameDifficultyPanel;
	[SerializeField] private MeowdifierSelectPanelViewController meowdifierSelectPanel;
	[SerializeField] private MeowdifierConfirmationPanelViewController meowdifierConfirmationPanel;
	[SerializeField] private TextMeshProUGUI instructionText;

	[SerializeField] private BackButton backButton;
	[SerializeField] private Button pageLeftButton;
	[SerializeField] private Button pageRightButton;
	[SerializeField] private RectTransform pageOne;
	[SerializeField] private RectTransform pageTwo;
	[SerializeField] private GameObject refBackButton;

	public CanvasGroup MyCanvasGroup => canvasGroup;

	/// <summary>
	/// Only ever set to 0 or 1, and the scroll helpers choose pages by exactly these two values. A
	/// selectionIndex of -1 means that no slot is highlighted.
	/// </summary>
	private int pageIndex = 0;
	private int selectionIndex;
	private bool isCancellable;
	private Mode mode;
	private ExcludeSlotType excludeSlotFlags;
	private InputContext inputContext;
	/// <summary>
	/// Built once in DoAwake from the slot views, so its order matches savedGameSlotViews. IndexOf
	/// on this list turns a panel back into a slot index.
	/// </summary>
	private List<SaveFileInfoPanel> saveFileInfoPanels;
	/// <summary>
	/// Set by the caller through SetSelectedCallback and SetClosedCallback. OnSelected is invoked
	/// only in SelectNonEmpty mode.
	/// </summary>
	private Action<SavedGame> OnSelected;
	private Action OnClosed;
	private ButtonHint[] buttonHints;

	private void Awake() {
		// Collected with inactive children included, so hints that are hidden at this point are
		// still refreshed later.
		buttonHints = GetComponentsInChildren<ButtonHint>(true);
		DoAwake();
	}

	void DoAwake() {
		inputContext = Contexts.sharedInstance.input;
		saveFileInfoPanels = new List<SaveFileInfoPanel>();
		for (int i = 0; i < savedGameSlotViews.Count; i++) {
			saveFileInfoPanels.Add(savedGameSlotViews[i].infoPanel);
			savedGameSlotViews[i].barText.text = string.Format(ScriptLocalization.Script.SAVEDGAME_SLOT_FORMAT, i + 1);
		}

		// Setup save file info
		for (int i = 0; i < saveFileInfoPanels.Count; i++) {
			var slot = saveFileInfoPanels[i];
			// Hovering a slot moves the keyboard selection onto it, so mouse and directional input
			// share a single highlight. Each lambda captures its own `slot` local from its own
			// iteration.
			slot.OnPointerEnterRelay.AddListener((eventData) => {
				selectionIndex = saveFileInfoPanels.IndexOf(slot);
				UpdateView();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
			});
		}

		InitializeCloseButton();
		// The confirmation panel starts invisible and non-interactive; OnShow turns it back on.
		confirmationPanel.baseCanvasGroup.alpha = 0;
		confirmationPanel.baseCanvasGroup.interactable = false;

		// Loads the slot list into SavedGameHelper before first use, because UpdateView indexes
		// that list directly.
		SavedGameHelper.FetchLocalSavedGames();
	}

	protected override void OnShow() {
		// Registering here means OnUIInput runs only while the screen is shown; OnHide removes the
		// listener again.
		Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
		pageIndex = 0;

		// A duration of 0 snaps to the first page with no visible slide.
		ScrollToPageLeft(0);

		selectionIndex = 0;
		UpdateView();

		// Each showing starts out cancellable, so a caller that wants otherwise must call
		// SetCancellable after the screen is shown.
		SetCancellable(true);

		confirmationPanel.Initialize();
		confirmationPanel.baseCanvasGroup.alpha = 1f;
		confirmationPanel.baseCanvasGroup.interactable = true;

		newGamePlusConfirmationPanel.Initialize();
		gameDifficultyPanel.Initialize();
		meowdifierSelectPanel.Initialize();
		meowdifierConfirmationPanel.Initialize();

		for (int i = 0; i < saveFileInfoPanels.Count; i++) {
			saveFileInfoPanels[i].Show();
		}

		// Relay listeners are added on every show, so TeardownInterface in OnHide must run before
		// the next show. Otherwise each submit and page click would be handled twice.
		InitializeInterface();
	}

	protected override void OnHide() {
		Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
		confirmationPanel.Teardown();
		newGamePlusConfirmationPanel.Teardown();
		gameDifficultyPanel.Teardown();
		meowdifierSelectPanel.Teardown();
		meowdifierConfirmationPanel.Teardown();

		for (int i = 0; i < saveFileInfoPanels.Count; i++) {
			saveFileInfoPanels[i].Hide();
		}

		TeardownInterface();
	}

	/// <summary>
	/// Controls both whether Cancel closes the screen and whether the back button object is
	/// visible.
	/// </summary>
	public void SetCancellable(bool active) {
		isCancellable = active;
		if (refBackButton != null) {
			refBackButton.SetActive(isCancellable);
		}
	}

	private void InitializeInterface() {
		pageLeftButton.OnPointerClickAsRelay().AddListener(pageLeftButton_OnPointerClick);
		pageRightButton.OnPointerClickAsRelay().AddListener(pageRightButton_OnPointerClick);

		(pageLeftButton.transform as RectTransform).DOAnchorPosX(-40, 0.3f).SetLoops(-1, LoopType.Yoyo);
		(pageRightButton.transform as RectTransform).DOAnchorPosX(40, 0.3f).SetLoops(-1, LoopType.Yoyo);

		for (int i = 0; i < savedGameSlotViews.Count; i++) {
			var view = savedGameSlotViews[i];
			view.Initialize();
			view.infoPanel.OnMenuItemSubmit.AddListener(slot_OnSavedGameSlotSubmit);
			view.infoPanel.OnMenuItemDelete.AddListener(slot_OnSavedGameSlotDelete);
		}
	}

	private void TeardownInterface() {
		pageLeftButton.OnPointerClickAsRelay().RemoveListener(pageLeftButton_OnPointerClick);
		pageRightButton.OnPointerClickAsRelay().RemoveListener(pageRightButton_OnPointerClick);

		(pageLeftButton.transform as RectTransform).DOKill();
		(pageRightButton.transform as RectTransform).DOKill();

		for (int i = 0; i < savedGameSlotViews.Count; i++) {
			var view = savedGameSlotViews[i];
			view.Teardown();
			view.infoPanel.OnMenuItemSubmit.RemoveListener(slot_OnSavedGameSlotSubmit);
			view.infoPanel.OnMenuItemDelete.RemoveListener(slot_OnSavedGameSlotDelete);
		}
	}

	private void pageLeftButton_OnPointerClick(PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Left) {
			// Both arrows only flip between the two pages, from 0 to 1 or from 1 to 0. They differ
			// only in the direction of the slide.
			pageIndex = (1 - pageIndex);
			UpdateView();
			this.ScrollToPageLeft();
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
		}
	}

	private void pageRightButton_OnPointerClick(PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Left) {
			pageIndex = (1 - pageIndex);
			UpdateView();
			this.ScrollToPageRight();
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
		}
	}

	/// <summary>
	/// Dispatches by the current mode. The savedGame argument from the panel is used only by
	/// SubmitNonEmpty; the other handlers re-read localSavedGames by slot index.
	/// </summary>
	private void slot_OnSavedGameSlotSubmit(SaveFileInfoPanel slot, SavedGame savedGame) {
		switch (mode) {
			case Mode.NewGame:
				SubmitSaveMode(slot);
				break;
			case Mode.Load:
				SubmitLoadMode(slot);
				break;
			case Mode.NewGamePlus:
				SubmitNewGamePlus(slot);
				break;
			case Mode.MewGame:
				SubmitSaveMewGame(slot);
				break;
			case Mode.MewGamePlus:
				SubmitMewGamePlus(slot);
				break;
			case Mode.SelectNonEmpty:
				SubmitNonEmpty(slot, savedGame);
				break;
		}
	}

	private void slot_OnSavedGameSlotDelete(SaveFileInfoPanel slot, SavedGame savedGame) {
		DeleteSavedGame(slot, savedGame);
	}

	/// <summary>
	/// Difficulty is chosen first. An occupied slot then needs an overwrite confirmation, while an
	/// empty one goes straight to SelectSaveSlotCompleted. The difficulty panel stays open until
	/// the flow completes, so declining the overwrite returns the player to it.
	/// </summary>
	private void SubmitSaveMode(SaveFileInfoPanel slot) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		SavedGame savedGame = localSavedGames[slotIndex];

		gameDifficultyPanel.Show((yes, difficulty) => {
			if(yes) {
				if (savedGame != null) {
					confirmationPanel.SetData(LocalizationHelper.Translate("Script/SAVEDGAME_OVERWRITE_CONFIRMATION"));
					confirmationPanel.AddConfirmationCallback((confirm) => {
						HideConfirmationPanel();
						Contexts.sharedInstance.input.HideCursor();

						if (confirm) {
							GameFlowArg flowArg = new GameFlowArg {
								targetMode = Mode.NewGame,
								slotIndex = saveFileInfoPanels.IndexOf(slot),
								difficulty = difficulty
							};
							SelectSaveSlotCompleted(flowArg);
							gameDifficultyPanel.Hide();
						} else {
							Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
							Contexts.sharedInstance.input.ShowCursor();
						}
					}, true);
					ShowConfirmationPanel();
				} else {
					GameFlowArg flowArg = new GameFlowArg {
						targetMode = Mode.NewGame,
						slotIndex = saveFileInfoPanels.IndexOf(slot),
						difficulty = difficulty
					};
					SelectSaveSlotCompleted(flowArg);
					gameDifficultyPanel.Hide();
				}
			} else {
				gameDifficultyPanel.Hide();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
				Contexts.sharedInstance.input.ShowCursor();
			}
		});

		return;
	}

	/// <summary>
	/// An empty slot only redraws and plays the refusal feedback. Otherwise the stored save becomes
	/// the game state's saved game unchanged, and its path is dispatched.
	/// </summary>
	private void SubmitLoadMode(SaveFileInfoPanel slot) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		if (localSavedGames[slotIndex] == null) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		SavedGame savedGame = localSavedGames[slotIndex];
		Contexts.sharedInstance.gameState.ReplaceSavedGame(savedGame);
		OnSlotSubmit.Dispatch(savedGame.path);
	}

	/// <summary>
	/// Refuses empty and excluded slots. Otherwise it hands the save to the caller's callback
	/// without touching game state or dispatching OnSlotSubmit.
	/// </summary>
	private void SubmitNonEmpty(SaveFileInfoPanel slot, SavedGame savedGame) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		if (localSavedGames[slotIndex] == null) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		bool slotExcluded = SlotExcluded(savedGame);
		if (slotExcluded) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		OnSelected?.Invoke(savedGame);
	}

	/// <summary>
	/// Relay listeners hear the close before the caller's callback runs.
	/// </summary>
	void Close() {
		OnClose.Dispatch();
		OnClosed?.Invoke();
	}


	/// <summary>
	/// Redraws every slot from the shared save list and the current mode, then applies the
	/// highlight.
	/// </summary>
	public void UpdateView() {
		// Touch input shows no highlight. With any other input the index is clamped into range;
		// for example, 7 with six panels becomes 5.
		if (inputContext.inputSystemType.value == InputSystemType.Touch) {
			selectionIndex = -1;
		} else {
			selectionIndex = Mathf.Clamp(selectionIndex, 0, saveFileInfoPanels.Count - 1);
		}

		for (int i = 0; i < savedGameSlotViews.Count; i++) {
			savedGameSlotViews[i].barText.text = string.Format(ScriptLocalization.Script.SAVEDGAME_SLOT_FORMAT, i + 1);
		}

		UpdateInstructionText(mode);
		var deleteEnabled = IsDeleteEnabledForMode();
		// Fixed count of six, so localSavedGames and savedGameSlotViews need at least six entries
		// here.
		for (int i = 0; i < 6; i++) {
			var savedGame = localSavedGames[i];
			var view = savedGameSlotViews[i];
			var slot = view.infoPanel;
			view.barText.text = string.Format(ScriptLocalization.Script.SAVEDGAME_SLOT_FORMAT, i + 1);
			view.blueBar.enabled = savedGame != null;
			// Delete is offered only on occupied slots, and never in SelectNonEmpty mode.
			view.enableDelete = deleteEnabled && IsDeleteEnabledForSlot(savedGame);
		}
		for (int i = 0; i < saveFileInfoPanels.Count; i++) {
			var savedGame = localSavedGames[i];
			var slot = saveFileInfoPanels[i];
			if (savedGame != null) {
				var greyOut = false;
				slot.SetData(savedGame);
				savedGameSlotViews[i].blueBar.enabled = true;
				// Exclusion takes precedence: an excluded save is greyed out and skips the mode
				// checks below.
				if (SlotExcluded(savedGame)) {
					slot.SetGreyOut();
					savedGameSlotViews[i].blueBar.enabled = false;
					continue;
				}

				// Only the plus and Mew modes grey out occupied slots. NewGame, Load and
				// SelectNonEmpty leave every occupied, non-excluded slot selectable.
				switch (mode) {
					case Mode.NewGamePlus:
						greyOut = !CanBeUsedForNewGamePlus(savedGame);
						break;
					case Mode.MewGame:
						greyOut = !CanBeUsedForMewGame(savedGame);
						break;
					case Mode.MewGamePlus:
						greyOut = !CanBeUsedForMewGamePlus(savedGame);
						break;
				}
				if (greyOut) {
					slot.SetGreyOut();
					savedGameSlotViews[i].blueBar.enabled = false;
				}
			} else {
				// Empty slots are blue only in the two modes that can start a game on an empty
				// slot.
				var setBlue = mode == Mode.NewGame || mode == Mode.MewGame;
				slot.SetEmptyData(setBlue);
				savedGameSlotViews[i].blueBar.enabled = setBlue;
			}
		}
		for (var i = 0; i < savedGameSlotViews.Count; ++i) {
			savedGameSlotViews[i].SetSelected(i == selectionIndex);
			savedGameSlotViews[i].UpdateView();
		}

		buttonHints_UpdateView();
		backButton.UpdateView();
	}

	void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action) {
		buttonHints_UpdateView();
		backButton.UpdateView();

		// An overlay counts as open while its canvas is enabled. The hide helpers disable the
		// canvas only when the 0.25 s fade completes, so a panel that is fading out still takes
		// input until then.
		if (confirmationPanel.baseCanvas.enabled) {
			confirmationPanel.ProcessInput(playerID, action);
		} else if (meowdifierConfirmationPanel.baseCanvas.enabled) {
			meowdifierConfirmationPanel.ProcessInput(playerID, action);
		} else if (newGamePlusConfirmationPanel.baseCanvas.enabled) {
			newGamePlusConfirmationPanel.ProcessInput(playerID, action);
		} else if (meowdifierSelectPanel.baseCanvas.enabled) {
			meowdifierSelectPanel.ProcessInput(playerID, action);
		} else if (gameDifficultyPanel.baseCanvas.enabled) {
			gameDifficultyPanel.ProcessInput(playerID, action);
		} else {
			// Input reaches the slot list only when no overlay canvas is enabled; the chain checks
			// the plain confirmation panel first because it can sit on top of the others. With
			// mouse and keyboard UpdateView sets selectionIndex to -1, so no slot is asked to
			// handle the input then and it goes straight to the switch below.
			if (selectionIndex >= 0 && saveFileInfoPanels[selectionIndex].HandleInput(playerID, action)) {

			} else {
				switch (action) {
					// Select Slot
					case UIInputActions.Left:
						// Wraps around. With six panels, Left from 0 gives (6 + 0 - 1) % 6 = 5,
						// which is 3 or more, so the page becomes 1 and the view scrolls.
						selectionIndex = (saveFileInfoPanels.Count + selectionIndex - 1) % saveFileInfoPanels.Count;
						int tempPageIndex = (selectionIndex >= 3 ? 1 : 0);
						UpdateView();
						if (tempPageIndex != this.pageIndex) {
							this.pageIndex = tempPageIndex;
							this.ScrollToPageLeft();
						}
						Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
						break;
					case UIInputActions.Right:
						// Right from 5 gives (6 + 5 + 1) % 6 = 0, so the page becomes 0 again and
						// the view scrolls back.
						selectionIndex = (saveFileInfoPanels.Count + selectionIndex + 1) % saveFileInfoPanels.Count;
						tempPageIndex = (selectionIndex >= 3 ? 1 : 0);
						UpdateView();
						if (tempPageIndex != this.pageIndex) {
							this.pageIndex = tempPageIndex;
							this.ScrollToPageRight();
						}
						Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
						break;
					// Close
					case UIInputActions.Cancel:
						if (isCancellable) {
							Close();
						}
						break;
				}
			}
		}

	}

	void InitializeCloseButton() {
		// Clears existing listeners before adding Close, so Close is not attached twice.
		backButton.OnMenuItemSubmit.RemoveAll(true);
		backButton.OnMenuItemSubmit.AddListener(Close);
	}

	/// <summary>
	/// Alpha is reset to 0 so the panel always fades in from invisible. Its canvas, which OnUIInput
	/// uses to route input, is enabled when the fade starts.
	/// </summary>
	void ShowConfirmationPanel() {
		confirmationPanel.baseCanvasGroup.alpha = 0f;
		confirmationPanel.baseCanvasGroup.DOFade(1f, 0.25f).OnStart(() => {
			confirmationPanel.baseCanvas.enabled = true;
		});
		confirmationPanel.Show();
	}

	/// <summary>
	/// The canvas is disabled only after the fade-out completes.
	/// </summary>
	void HideConfirmationPanel() {
		confirmationPanel.baseCanvasGroup.DOFade(0f, 0.25f).OnComplete(() => {
			confirmationPanel.baseCanvas.enabled = false;
		});
	}

	void ShowMeowdifierConfirmationPanel() {
		meowdifierConfirmationPanel.baseCanvasGroup.alpha = 0f;
		meowdifierConfirmationPanel.baseCanvasGroup.DOFade(1f, 0.25f).OnStart(() => {
			meowdifierConfirmationPanel.baseCanvas.enabled = true;
		});
		meowdifierConfirmationPanel.Show();
	}

	void HideMeowdifierConfirmationPanel() {
		meowdifierConfirmationPanel.baseCanvasGroup.DOFade(0f, 0.25f).OnComplete(() => {
			meowdifierConfirmationPanel.baseCanvas.enabled = false;
		});
	}

	/// <summary>
	/// Clears any earlier menu state first, and Load and SelectNonEmpty set none. It does not
	/// redraw, so the slots reflect the new mode only after the next UpdateView or OnShow.
	/// </summary>
	public void SetMode(Mode mode, ExcludeSlotType excludeSlotFlags = ExcludeSlotType.None) {
		var gui = Contexts.sharedInstance.gUI;
		if (gui.hasMenuState) {
			gui.RemoveMenuState();
		}

		this.mode = mode;
		this.excludeSlotFlags = excludeSlotFlags;
		switch (mode) {
			case Mode.NewGame:
				this.title.Translate("Script/TITLE_NEWGAME");
				gui.SetMenuState(MenuState.NewGame);
				break;
			case Mode.NewGamePlus:
				this.title.Translate("Script/TITLE_NEWGAMEPLUS");
				gui.SetMenuState(MenuState.NewGamePlus);
				break;
			case Mode.Load:
				this.title.Translate("Script/TITLE_LOADGAME");
				break;
			case Mode.MewGame:
				this.title.Translate("Mew/GAMEMODE_NAME");
				gui.SetMenuState(MenuState.MewGame);
				break;
			case Mode.MewGamePlus:
				this.title.Translate("Mew/GAMEMODE_NAME_PLUS");
				gui.SetMenuState(MenuState.MewGamePlus);
				break;
			case Mode.SelectNonEmpty:
				this.title.Translate("Mew/GAMEMODE_NAME");
				break;
		}
	}

	/// <summary>
	/// Overrides the title chosen by SetMode, which rewrites the title whenever it is called; call
	/// this afterwards.
	/// </summary>
	public void SetTitleTerm(string term) {
		this.title.Translate(term);
	}

	public void SetSelectedCallback(Action<SavedGame> callback) {
		this.OnSelected = callback;
	}

	public void SetClosedCallback(Action callback) {
		this.OnClosed = callback;
	}

	/// <summary>
	/// A save that is already NG+ but has not completed its final quest needs a restart
	/// confirmation, and NewGamePlusFlow then runs with restart set to true. Any other usable save
	/// goes straight to the level and equipment step.
	/// </summary>
	private void SubmitNewGamePlus(SaveFileInfoPanel slot) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		if (localSavedGames[slotIndex] == null) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		SavedGame savedGame = localSavedGames[slotIndex];
		if (!CanBeUsedForNewGamePlus(savedGame)) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		GameFlowArg flowArg = new GameFlowArg {
			targetMode = Mode.NewGamePlus,
			slotIndex = saveFileInfoPanels.IndexOf(slot),
		};

		if (savedGame.isNewGamePlus && !savedGame.isFinalQuestCompleted) {
			NewGameModeRestartFlow(slot, flowArg, "Script/RESTART_GAME_CONFIRMATION", NewGamePlusFlow);
			return;
		}

		NewGamePlusFlow(slot, flowArg, false);
	}

	/// <summary>
	/// An empty slot goes straight to the meowdifier picker. An occupied slot must pass
	/// CanBeUsedForMewGame and then an overwrite confirmation.
	/// </summary>
	private void SubmitSaveMewGame(SaveFileInfoPanel slot) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		SavedGame savedGame = localSavedGames[slotIndex];
		var continueOnEmpty = localSavedGames[slotIndex] == null;

		GameFlowArg flowArg = new GameFlowArg {
			targetMode = Mode.MewGame,
			slotIndex = saveFileInfoPanels.IndexOf(slot),
		};

		if (continueOnEmpty) {
			MewGameFlow(slot, flowArg, false);
		} else  if (CanBeUsedForMewGame(savedGame)){
			NewGameModeRestartFlow(slot, flowArg, "Script/SAVEDGAME_OVERWRITE_CONFIRMATION", MewGameFlow);
		} else {
			UpdateView();
			slot.PlayNegativeSubmit();
		}
	}

	/// <summary>
	/// Shows the given confirmation. On yes it runs continueWith with restart set to true; on no it
	/// plays a click and restores the cursor. The panel is hidden in both cases.
	/// </summary>
	private void NewGameModeRestartFlow(SaveFileInfoPanel slot, GameFlowArg gameFlowArg, string confirmationLabel, Action<SaveFileInfoPanel, GameFlowArg, bool> continueWith) {
		confirmationPanel.SetData(LocalizationHelper.Translate(confirmationLabel));
		confirmationPanel.AddConfirmationCallback((yes) => {
			if (yes) {
				continueWith?.Invoke(slot, gameFlowArg, true);
			} else {
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
				Contexts.sharedInstance.input.ShowCursor();
			}
			HideConfirmationPanel();
		}, true);
		ShowConfirmationPanel();
	}

	/// <summary>
	/// This view hides itself while the meowdifier picker is open and reappears only if the picker
	/// is cancelled. Picking flags opens a second confirmation: confirming completes the flow, and
	/// declining closes only that confirmation, leaving the picker open.
	/// </summary>
	private void MewGameFlow(SaveFileInfoPanel slot, GameFlowArg gameFlowArg, bool restart) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		SavedGame savedGame = localSavedGames[slotIndex];

		gameFlowArg.savedGame = savedGame;
		MewGameFlags availableMeowdifiers = Contexts.sharedInstance.config.gameConfig.value.availableMewGameModifiers;
		meowdifierSelectPanel.SetData(availableMeowdifiers);


		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
		Contexts.sharedInstance.input.ShowCursor();
		meowdifierSelectPanel.AddConfirmationCallback((pickedMod, enabledFlags) => {
			if (pickedMod) {
				meowdifierConfirmationPanel.SetData(enabledFlags);
				gameFlowArg.selectedMeowdifiers = enabledFlags;
				meowdifierConfirmationPanel.AddConfirmationCallback((confirmedMod) => {
					if (confirmedMod) {
						SelectSaveSlotCompleted(gameFlowArg);
						meowdifierSelectPanel.Hide();
					}
					HideMeowdifierConfirmationPanel();
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
					Contexts.sharedInstance.input.ShowCursor();
				}, true);
				ShowMeowdifierConfirmationPanel();
			} else {
				meowdifierSelectPanel.Hide();
				Show(null, false);
			}
		});
		meowdifierSelectPanel.Show();
		Hide(null, false);
	}

	/// <summary>
	/// With restart set to true, the equipment shown comes from newGamePlusInfo, and
	/// RestartNewGamePlus runs on the save before it is handed over. Otherwise the save's current
	/// equipment is shown. The player passes the level and equipment panel and then an overwrite
	/// confirmation; declining the second returns to the first.
	/// </summary>
	private void NewGamePlusFlow(SaveFileInfoPanel slot, GameFlowArg gameFlowArg, bool restart) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		SavedGame savedGame = localSavedGames[slotIndex];
		if (localSavedGames[slotIndex] != null) {
			var catEquip = restart ? savedGame.newGamePlusInfo.catEquipment : savedGame.catEquipment;
			var dogEquip = restart ? savedGame.newGamePlusInfo.dogEquipment : savedGame.dogEquipment;

			newGamePlusConfirmationPanel.SetTitle(LocalizationHelper.Translate("Script/TITLE_NEWGAMEPLUS"));
			newGamePlusConfirmationPanel.SetMode(mode);
			// The level starts at 1 here, whereas MewGamePlusFlow starts it at 0.
			newGamePlusConfirmationPanel.SetLevelData(1);
			newGamePlusConfirmationPanel.SetEquipmentData(catEquip, dogEquip);
			newGamePlusConfirmationPanel.Show((confirm, level) => {
				if (confirm) {
					confirmationPanel.SetData(LocalizationHelper.Translate("Script/SAVEDGAME_OVERWRITE_CONFIRMATION"));
					confirmationPanel.AddConfirmationCallback((yes) => {
						if (yes) {
							if (restart) {
								SavedGameHelper.RestartNewGamePlus(savedGame);
							}
							gameFlowArg.level = level;
							gameFlowArg.savedGame = savedGame;
							SelectSaveSlotCompleted(gameFlowArg);
							newGamePlusConfirmationPanel.Hide();
						} else {
							Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
							Contexts.sharedInstance.input.ShowCursor();
						}
						HideConfirmationPanel();
					}, true);
					ShowConfirmationPanel();
				} else {
					newGamePlusConfirmationPanel.Hide();
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
					Contexts.sharedInstance.input.ShowCursor();
				}
			});

			Contexts.sharedInstance.input.ShowCursor();
		}
	}


	/// <summary>
	/// NewGame and MewGame create a fresh save at the slot's path, replacing anything stored there.
	/// The plus modes keep the chosen save and set the NG+ level. The resulting save is written
	/// back into the shared list before OnSlotSubmit fires.
	/// </summary>
	private void SelectSaveSlotCompleted(GameFlowArg gameFlowArg) {
		GameStateContext gameState = Contexts.sharedInstance.gameState;
		switch (gameFlowArg.targetMode) {
			case Mode.NewGame:
				gameFlowArg.savedGame = new SavedGame(gameSlotPaths[gameFlowArg.slotIndex]);
				gameState.SetGameDifficulty(gameFlowArg.difficulty);
				gameState.ReplaceSavedGame(gameFlowArg.savedGame);
				break;
			case Mode.NewGamePlus:
				gameState.isNewGamePlus = true;
				gameState.SetNewGamePlusLevel(gameFlowArg.level);
				gameState.ReplaceSavedGame(gameFlowArg.savedGame);
				break;
			case Mode.MewGame:
				gameFlowArg.savedGame = new SavedGame(gameSlotPaths[gameFlowArg.slotIndex]);
				// A Mew game always uses Normal difficulty, because no difficulty panel is shown
				// on this path.
				gameState.SetGameDifficulty(GameDifficulty.Normal);
				gameState.ReplaceSavedGame(gameFlowArg.savedGame);
				gameState.isMewGame = true;
				gameState.ReplaceMewGameInfo(new MewGameInfo(Contexts.sharedInstance.config.gameConfig.value.mewGameSettings));
				gameState.ReplaceMewGameFlags(gameFlowArg.selectedMeowdifiers);
				break;
			case Mode.MewGamePlus:
				gameState.ReplaceSavedGame(gameFlowArg.savedGame);
				gameState.isMewGame = true;
				gameState.isNewGamePlus = true;
				gameState.SetNewGamePlusLevel(gameFlowArg.level);
				gameState.ReplaceMewGameInfo(new MewGameInfo(Contexts.sharedInstance.config.gameConfig.value.mewGameSettings));
				gameState.ReplaceMewGameFlags(gameFlowArg.selectedMeowdifiers);
				break;
		}

		
		// Finds the slot by matching the save's path in savedGamePaths, then stores the save there
		// so the slot list shows it.
		var savedGame = gameState.savedGame.value;
		var savedGameIdx = Array.IndexOf(SavedGameHelper.savedGamePaths, savedGame.path);
		SavedGameHelper.localSavedGames[savedGameIdx] = savedGame;

		OnSlotSubmit.Dispatch(gameFlowArg.savedGame.path);
		Contexts.sharedInstance.input.HideCursor();
	}

	/// <summary>
	/// Places the incoming page 1350 units to the left and slides it to 0, while the outgoing page
	/// slides 1350 to the right. DOKill stops any slide still running so that rapid presses do not
	/// fight over the positions. SetUpdate(true) lets the tween run even when the time scale is 0.
	/// </summary>
	private void ScrollToPageLeft(float t = 0.25f) {
		RectTransform newPage = null;
		RectTransform oldPage = null;
		if (pageIndex == 0) {
			newPage = pageOne;
			oldPage = pageTwo;
		}
		if (pageIndex == 1) {
			oldPage = pageOne;
			newPage = pageTwo;
		}

		newPage.anchoredPosition = new Vector2(-1350, 0);
		newPage.DOKill();
		oldPage.DOKill();
		newPage.DOAnchorPosX(0, t).SetUpdate(true);
		oldPage.DOAnchorPosX(1350, t).SetUpdate(true);
	}

	/// <summary>
	/// Mirror of ScrollToPageLeft: the incoming page enters from +1350 and the outgoing page leaves
	/// towards -1350.
	/// </summary>
	private void ScrollToPageRight(float t = 0.25f) {
		RectTransform newPage = null;
		RectTransform oldPage = null;
		if (pageIndex == 0) {
			newPage = pageOne;
			oldPage = pageTwo;
		}
		if (pageIndex == 1) {
			oldPage = pageOne;
			newPage = pageTwo;
		}

		newPage.DOKill();
		oldPage.DOKill();
		newPage.anchoredPosition = new Vector2(1350, 0);
		newPage.DOAnchorPosX(0, t).SetUpdate(true);
		oldPage.DOAnchorPosX(-1350, t).SetUpdate(true);
	}

	/// <summary>
	/// True for a non-Mew save that is already NG+, or for a non-Mew save that is not NG+ but has
	/// its final quest completed.
	/// </summary>
	private bool CanBeUsedForNewGamePlus(SavedGame savedGame) {
		var nonMewGame = !savedGame.isMewGame;
		return nonMewGame && savedGame.isNewGamePlus || (nonMewGame && !savedGame.isNewGamePlus && savedGame.isFinalQuestCompleted);
	}

	/// <summary>
	/// True for any Mew save, or for a plain save (neither Mew nor NG+) whose final quest is not
	/// yet completed. A finished plain save is therefore greyed out.
	/// </summary>
	private bool CanBeUsedForMewGame(SavedGame savedGame) {
		var nonMewGamePlus = !savedGame.isMewGame && !savedGame.isNewGamePlus;
		return savedGame.isMewGame || (nonMewGamePlus && !savedGame.isFinalQuestCompleted);
	}

	/// <summary>
	/// True only for a Mew save that is already plus or has its final quest completed.
	/// </summary>
	private bool CanBeUsedForMewGamePlus(SavedGame savedGame) {
		return savedGame.isMewGame && (savedGame.isNewGamePlus || savedGame.isFinalQuestCompleted);
	}

	private bool SlotExcluded(SavedGame savedGame) {
		var excluded = false;
		if (savedGame.isMewGame && HasExcludeSlotFlag(ExcludeSlotType.MewGame)) {
			excluded = true;
		}

		return excluded;
	}

	/// <summary>
	/// Bitwise test that is true only when every bit of type is set. For example, flags MewGame
	/// &amp; MewGame equals MewGame, while None (0) passes for any flags.
	/// </summary>
	private bool HasExcludeSlotFlag(ExcludeSlotType type) {
		return (excludeSlotFlags & type) == type;
	}

	/// <summary>
	/// Only NewGamePlus, MewGame and SelectNonEmpty show an instruction; every other mode hides the
	/// text.
	/// </summary>
	private void UpdateInstructionText(Mode mode) {
		switch (mode) {
			case Mode.NewGamePlus:
				instructionText.Translate(ScriptLocalization.Script.NEWGAMEPLUS_SELECTCHARACTERS);
				instructionText.enabled = true;
				break;
			case Mode.MewGame:
				instructionText.Translate(ScriptLocalization.Mew.START_INSTRUCTION);
				instructionText.enabled = true;
				break;
			case Mode.SelectNonEmpty:
				instructionText.Translate(ScriptLocalization.Mew.COMPLETION_INSTRUCTION);
				instructionText.enabled = true;
				break;
			default:
				instructionText.enabled = false;
				break;
		}
	}

	/// <summary>
	/// An empty slot is refused. Otherwise, after a yes, the helper deletes the save, the view
	/// redraws from the updated list and OnSlotDelete carries the save's path.
	/// </summary>
	private void DeleteSavedGame(SaveFileInfoPanel slot, SavedGame savedGame) {
		if (savedGame == null) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		confirmationPanel.SetData(LocalizationHelper.Translate("Mew/CONFIRMATION_AREYOUSURE_DELETE"));
		confirmationPanel.AddConfirmationCallback((yes) => {
			HideConfirmationPanel();
			Contexts.sharedInstance.input.HideCursor();
			
			if (yes) {
				SavedGameHelper.DeleteSavedGame(savedGame);
				UpdateView();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				OnSlotDelete.Dispatch(savedGame.path);
			} else {
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			}

			Contexts.sharedInstance.input.ShowCursor();
		}, true);
		ShowConfirmationPanel();
	}

	/// <summary>
	/// True for every mode except SelectNonEmpty.
	/// </summary>
	private bool IsDeleteEnabledForMode() {
		return (mode == Mode.NewGame || mode == Mode.Load 
		        || mode == Mode.NewGamePlus || mode == Mode.MewGame || mode == Mode.MewGamePlus);
	}

	private bool IsDeleteEnabledForSlot(SavedGame savedGame) {
		return savedGame != null;
	}

	private void buttonHints_UpdateView() {
		foreach (var buttonHint in buttonHints) {
			buttonHint.UpdateView();
		}
	}

	/// <summary>
	/// Uses the same gates as SubmitNewGamePlus. A restart confirmation is required for an NG+ save
	/// whose IsMewGameCompleted is false, rather than one whose final quest flag is false.
	/// </summary>
	private void SubmitMewGamePlus(SaveFileInfoPanel slot) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		if (localSavedGames[slotIndex] == null) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		SavedGame savedGame = localSavedGames[slotIndex];
		if (!CanBeUsedForMewGamePlus(savedGame)) {
			UpdateView();
			slot.PlayNegativeSubmit();
			return;
		}

		GameFlowArg flowArg = new GameFlowArg {
			targetMode = Mode.MewGamePlus,
			slotIndex = saveFileInfoPanels.IndexOf(slot)
		};

		if (savedGame.isNewGamePlus && !savedGame.IsMewGameCompleted) {
			NewGameModeRestartFlow(slot, flowArg, "Script/RESTART_GAME_CONFIRMATION", MewGamePlusFlow);
			return;
		}

		MewGamePlusFlow(slot, flowArg, false);
	}

	/// <summary>
	/// The order is picker, then the level and equipment panel, then the meowdifier confirmation.
	/// Only the last confirmation restarts the save (when restart is true) and completes the flow.
	/// Declining at either later step closes that panel and returns to the one before it, and this
	/// view stays hidden until the picker itself is cancelled.
	/// </summary>
	private void MewGamePlusFlow(SaveFileInfoPanel slot, GameFlowArg gameFlowArg, bool restart) {
		var slotIndex = saveFileInfoPanels.IndexOf(slot);
		SavedGame savedGame = localSavedGames[slotIndex];

		MewGameFlags availableMeowdifiers = Contexts.sharedInstance.config.gameConfig.value.availableMewGameModifiers;
		meowdifierSelectPanel.SetData(availableMeowdifiers);
		meowdifierSelectPanel.AddConfirmationCallback((pickedMod, enabledFlags) => {
			if (pickedMod) {
				newGamePlusConfirmationPanel.SetTitle(LocalizationHelper.Translate("Mew/GAMEMODE_NAME_PLUS"));
				newGamePlusConfirmationPanel.SetMode(mode);
				newGamePlusConfirmationPanel.SetLevelData(0);
				var catEquip = restart ? savedGame.newGamePlusInfo.catEquipment : savedGame.catEquipment;
				var dogEquip = restart ? savedGame.newGamePlusInfo.dogEquipment : savedGame.dogEquipment;
				newGamePlusConfirmationPanel.SetEquipmentData(catEquip, dogEquip);
				newGamePlusConfirmationPanel.Show((confirm, level) => {
					if (confirm) {
						meowdifierConfirmationPanel.SetData(enabledFlags, level);
						meowdifierConfirmationPanel.AddConfirmationCallback((confirmedMod) => {
							if (confirmedMod) {
								if (restart) {
									SavedGameHelper.RestartNewGamePlus(savedGame);
								}

								gameFlowArg.savedGame = savedGame;
								gameFlowArg.selectedMeowdifiers = enabledFlags;
								gameFlowArg.level = level;
								SelectSaveSlotCompleted(gameFlowArg);
								meowdifierSelectPanel.Hide();
								newGamePlusConfirmationPanel.Hide();
							} else {
								Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
								Contexts.sharedInstance.input.ShowCursor();
							}
							HideMeowdifierConfirmationPanel();
						}, true);
						ShowMeowdifierConfirmationPanel();
					} else {
						newGamePlusConfirmationPanel.Hide();
						Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
						Contexts.sharedInstance.input.ShowCursor();
					}
				});
			} else {
				meowdifierSelectPanel.Hide();
				Show(null, false);
			}
		});
		meowdifierSelectPanel.Show();
		Contexts.sharedInstance.input.ShowCursor();
		Hide(null, false);
	}
}

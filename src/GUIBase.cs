/*
 * A MonoBehaviour that owns the UI layer: the panel collection, HUD, inventory, fullscreen image
 * panel, upgrade panel and two player trackers. Initialize registers it as a listener on several
 * shared-context entities, measures the screen, initializes or instantiates the child controllers,
 * takes trackers from the pool and turns the UI camera on. TearDown undoes those steps in matching
 * order. Execute binds trackers to the players and toggles them by camera visibility. Instruction
 * text comes from a set of flags combined in UpdateInstructionPanel. Opening the inventory pauses
 * the game and pushes an input state; closing it reverses both.
 */
using CatQuest.Data;
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;

public class GUIBase : MonoBehaviour, IUIInputListener, IGameOverListener, ILevelListener, IHUDVisibleListener, IInputStateListener, ICurrentQuestListener
{
	/// <summary>
	/// Turned off in Awake and TearDown and back on during Initialize.
	/// </summary>
	[SerializeField] private Camera camera;
	public Camera UICamera { get { return camera; } }
	
	public Canvas mainCanvas;
	public Transform questArrowAnchor;
	public Transform worldButtonAnchor;
	
	public MasterPanelViewController panelCollection;
	public InventoryViewControllerV2 inventoryViewController;

	/// <summary>
	/// Created from prefabs in Initialize only if missing, so later Initialize calls reuse the same
	/// instances.
	/// </summary>
	private FullscreenImagePanel fullscreenImagePanel;
	private UpgradePanelViewControllerV2 upgradePanelViewController;

	public HUDController hUDController;

	public Sprite catEquipIcon;
	public Sprite dogEquipIcon;
	public Sprite emptySlotSprite;
	public bool skillUIShowing;

	/// <summary>
	/// Pooled instances taken in Initialize and bound to player transforms by AssignTrackers.
	/// </summary>
	private TargetTrackerViewController player1Tracker;
	private TargetTrackerViewController player2Tracker;
	
	/// <summary>
	/// A null player1 tells Execute to call AssignTrackers; TearDown clears it to force a rebind.
	/// </summary>
	private GameObject player1;
	private GameObject player2;

	/// <summary>
	/// Set true by Initialize and changed only by SetTrackersVisible.
	/// </summary>
	public bool showTrackers { get; private set; }

	public bool isSmallDevice;

	// Flag to determine if we're returning to the title screen
	public bool isReturningToTitle;

	/// <summary>
	/// Caches the canvas groups that MakeQuestArrowsVisible and MakeWorldButtonsVisible fade, so
	/// those methods need Awake to have run. The HUD is hidden at once with a zero duration.
	/// </summary>
	private void Awake()
	{
		DisableGUICamera();

		hUDController.SetHUDVisibility(false, 0f);

		questArrowAnchorCanvasGroup = questArrowAnchor.GetComponent<CanvasGroup>();
		worldButtonAnchorCanvasGroup = worldButtonAnchor.GetComponent<CanvasGroup>();
	}
	
	public void Initialize()
	{
		showTrackers = true;

		Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
		Contexts.sharedInstance.gameState.gameOverEntity.AddGameOverListener(this);
		Contexts.sharedInstance.gameState.levelEntity.AddLevelListener(this);
		Contexts.sharedInstance.gUI.hUDVisibleEntity.AddHUDVisibleListener(this);
		Contexts.sharedInstance.input.inputStateEntity.AddInputStateListener(this);
		Contexts.sharedInstance.gameState.currentQuestEntity.AddCurrentQuestListener(this);

		// Makes OnLevel ignore the first level notification after registering.
		isLevelListenerJustAdded = true;

		float screenWidth = Screen.width;
		float screenHeight = Screen.height;

		// Diagonal in pixels divided by DPI gives inches, rounded to 0.1. Example: 1920x1080 at
		// 400 DPI is about 2203 / 400 = 5.5, so the device counts as small. 2048x1536 at 264 DPI
		// is about 9.7, so it does not. Approximately covers a diagonal that rounds to exactly
		// 7.9.
		float deviceArea = Mathf.Sqrt((screenWidth * screenWidth) + (screenHeight * screenHeight));

		float dpi = Screen.dpi;

		float diagonalInInches = deviceArea / dpi;

		diagonalInInches = Mathf.Round(diagonalInInches * 10f) / 10f;

		isSmallDevice = !(Mathf.Approximately(diagonalInInches, 7.9f) || diagonalInInches > 7.9f);

		panelCollection.Initialize();
		hUDController.Initialize();
		// Rebinds the trackers whenever the HUD reports a swap; TearDown removes this handler.
		hUDController.swapOccurred += OnSwapOccurred;

		// Both trackers come from the same prefab; AssignTrackers sets their type later.
		var pool = Contexts.sharedInstance.framework.gameObjectPoolService.value;
		player1Tracker = pool.GetInstance<TargetTrackerViewController>(Contexts.sharedInstance.config.gameConfig.value.prefabs.tracker);
		player2Tracker = pool.GetInstance<TargetTrackerViewController>(Contexts.sharedInstance.config.gameConfig.value.prefabs.tracker);

		EnableGUICamera();

		if(inventoryViewController == null)
        {
			GameObject inventoryViewControllerObject = Instantiate(SingletonScriptableObject<InventoryConfig>.Instance.inventoryViewControllerPrefab, transform);
			inventoryViewController = inventoryViewControllerObject.GetComponent<InventoryViewControllerV2>();
		}
		inventoryViewController.Initialize();

		if(fullscreenImagePanel == null)
        {
			GameObject fullscreenImagePanelObject = Instantiate(Contexts.sharedInstance.config.gameConfig.value.prefabs.fullscreenImagePanelPrefab, transform);
			fullscreenImagePanel = fullscreenImagePanelObject.GetComponent<FullscreenImagePanel>();
		}
		fullscreenImagePanel.Initialize();

		if (upgradePanelViewController == null)
		{
			GameObject upgradePanelPrefab = Instantiate(SingletonScriptableObject<InventoryConfig>.Instance.upgradePanelViewControllerPrefab, transform);
			upgradePanelViewController = upgradePanelPrefab.GetComponent<UpgradePanelViewControllerV2>();
		}
		upgradePanelViewController.Initialize();

		// Set before ClearInstruction, which only resets fields and does not refresh the panel
		// itself.
		instructionPanelVisible = true;

		ClearInstruction();

        isReturningToTitle = false;
    }

	/// <summary>
	/// Unregisters every listener Initialize added and tears down the same child controllers.
	/// </summary>
	public void TearDown()
	{
		Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
		Contexts.sharedInstance.gameState.gameOverEntity.RemoveGameOverListener(this);
		Contexts.sharedInstance.gameState.levelEntity.RemoveLevelListener(this);
		Contexts.sharedInstance.gUI.hUDVisibleEntity.RemoveHUDVisibleListener(this, false);
		Contexts.sharedInstance.input.inputStateEntity.RemoveInputStateListener(this);
		Contexts.sharedInstance.gameState.currentQuestEntity.RemoveCurrentQuestListener(this);

		panelCollection.TearDown();
		hUDController.TearDown();
		hUDController.swapOccurred -= OnSwapOccurred;

		// Clearing the players makes the next Execute rebind the trackers.
		player1 = null;
		player2 = null;

		DisableGUICamera();

		inventoryViewController.TearDown();
		fullscreenImagePanel.TearDown();
		upgradePanelViewController.TearDown();

		ClearInstruction();
	}

	public void EnableGUICamera()
	{
		camera.enabled = true;
	}

	public void DisableGUICamera()
	{
		camera.enabled = false;
	}

	/// <summary>
	/// Both trackers are turned off while the inventory is shown. Otherwise each tracker is on only
	/// when its player is outside the game camera's view. While flying, player 2's tracker gets no
	/// on call, so it keeps its previous state.
	/// </summary>
	public void Execute()
	{
		if(player1 == null)
		{
			AssignTrackers();
		}

		if(inventoryViewController.IsShown())
        {
			player1Tracker.TurnOn(false);
			player2Tracker.TurnOn(false);
			return;
        }

		if(PositionInView(player1.transform.position))
        {
			player1Tracker.TurnOn(false);
        }
		else
        {
			player1Tracker.TurnOn(true);
		}

		if(PositionInView(player2.transform.position))
        {
			player2Tracker.TurnOn(false);
		}
		else if(!Contexts.sharedInstance.gameState.isFlying)
        {
			player2Tracker.TurnOn(true);
        }
	}

	/// <summary>
	/// Projects through the ProCamera2D game camera to screen space, then back through the canvas
	/// camera. This gives a world position on the UI canvas that lines up with the world point.
	/// </summary>
	public Vector3 WorldToCanvasPoint(Vector3 worldPoint)
	{
		Vector3 screenPos = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.WorldToScreenPoint(worldPoint);
		return mainCanvas.worldCamera.ScreenToWorldPoint(screenPos);
	}

	public void ProcessInput(int playerID, UIInputActions action)
	{
		panelCollection.ProcessInput(playerID, action);
	}

	#region Listeners
	public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
	{
		ProcessInput(playerID, action);
	}

	/// <summary>
	/// Skipped when returning to the title. Otherwise it fades out the music over 0.5 s, plays the
	/// game-over sound and disables spell animation events. When the game-over sequence finishes,
	/// it issues a reset scene command to the main overworld.
	/// </summary>
	public void OnGameOver(GameStateEntity entity, bool gameOver)
	{
		if(gameOver && !isReturningToTitle)
		{
			Contexts.sharedInstance.audio.StopBGM(0.5f);
			Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.gameOver);
			Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(false);

			panelCollection.StartGameOverSequence(() => {
				Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Reset, Contexts.sharedInstance.config.gameConfig.value.scenes.mainOverworld, Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.dungeon);
			});
		}
	}

	/// <summary>
	/// Viewport coordinates from 0 to 1 inclusive count as on screen; x 1.05 counts as off screen.
	/// Depth is not checked.
	/// </summary>
	public bool PositionInView(Vector3 position)
	{
		var viewportPoint = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.WorldToViewportPoint(position);

		if(viewportPoint.x > 1f || viewportPoint.x < 0f || viewportPoint.y > 1f || viewportPoint.y < 0f)
		{
			return false;
		}
		return true;
    }

	private void OnSwapOccurred()
	{
		AssignTrackers();
	}

	/// <summary>
	/// Reads the entities with player IDs 0 and 1. isPlayer1Cat decides which tracker shows the cat
	/// icon and which shows the dog.
	/// </summary>
	private void AssignTrackers()
    {
		var entity1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var entity2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		player1 = entity1.view.gameObject;
		player2 = entity2.view.gameObject;

		if(Contexts.sharedInstance.gameState.isPlayer1Cat)
        {
			player1Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerCat, player1.transform);
			player2Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerDog, player2.transform);
		}
		else
        {
			player1Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerDog, player1.transform);
			player2Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerCat, player2.transform);
		}
	}

	public void SetTrackersVisible(bool show)
    {
		showTrackers = show;
    }

	public void FadeToBlack()
    {
		panelCollection.blackMask.FadeInFull();
    }

	public void BlackFadeOut()
    {
		panelCollection.blackMask.FadeOut();
    }
	
	/// <summary>
	/// Swallows the first notification after Initialize and forwards all later ones to the panel
	/// collection.
	/// </summary>
	public void OnLevel(GameStateEntity entity, int value)
	{
		if(isLevelListenerJustAdded)
        {
			isLevelListenerJustAdded = false;
			return;
        }
		panelCollection.OnLevel(entity, value);
	}

	public void ShowCaveTitle(string title)
    {
		if(string.IsNullOrEmpty(title))
        {
			return;
        }

		panelCollection.caveTitle.SetData(title);
		panelCollection.ShowCaveTitle();
    }

	/// <summary>
	/// Tutorial action passed to the instruction panel; -1 means none and is set by
	/// ShowInstruction.
	/// </summary>
	int tutorialActionId = -1;
	public void ShowTrialWaveNumber(int waveNumber, bool isFinalWave)
    {
		// The final wave uses a fixed localized line; other waves format the wave number into the
		// title. The second SetDataForTrial argument is false only on the final wave.
		string title = isFinalWave ? LocalizationHelper.Translate("Script/TRIAL_FINALWAVE") : string.Format(ScriptLocalization.Script.TRIAL_WAVE_NUMBER_FORMAT, waveNumber);
		panelCollection.caveTitle.SetDataForTrial(title, !isFinalWave);
		panelCollection.ShowCaveTitle();
    }

	public void HideCaveTitle()
    {
		panelCollection.HideCaveTitle();
    }

	public void ShowQuestTitle(string title, bool isMainQuest)
    {
		if(string.IsNullOrEmpty(title))
        {
			return;
        }

		panelCollection.questTitle.SetData(title);
		panelCollection.questTitle.isMainQuest = isMainQuest;
		panelCollection.ShowQuestTitle();
    }

	public void ShowQuestHint(string title, bool isMainQuest)
    {
		hUDController.ShowQuestHint(title, isMainQuest);
    }

	public void HideQuestHint()
    {
		hUDController.HideQuestHint();
    }
	
	/// <summary>
	/// Each Show method follows the same pattern: set the panel's data, register the close
	/// callback, then show the panel.
	/// </summary>
	public void ShowMessage(string[] messages, Action callback, Sprite image = null)
	{
		panelCollection.message.SetData(messages, image);
		panelCollection.message.AddPanelCloseCallback(callback);
		panelCollection.ShowMessagePanel();
	}

	public void ShowTutorialMessage(string[] messages, int actionId, Action callback, Sprite image = null)
	{
		panelCollection.message.SetDataForTutorial(messages, actionId, image);
		panelCollection.message.AddPanelCloseCallback(callback);
		panelCollection.ShowMessagePanel();
	}
	
	public void ShowItem(EquipmentItemData item, Action callback)
	{
		panelCollection.item.SetData(item);
		ShowItemInternal(callback);
	}

	public void ShowItem(EquipmentItemData item, int eqLevel, int eqPrevLevel, Action callback)
	{
		panelCollection.item.SetData(item, eqLevel, eqPrevLevel);
		ShowItemInternal(callback);
	}

	public void ShowItemCentered(EquipmentItemData item, int eqLevel, int eqPrevLevel, Action callback)
    {
		panelCollection.item.SetData(item, eqLevel, eqPrevLevel, true);
		ShowItemInternal(callback);
    }

	void ShowItemInternal(Action callback)
	{
		panelCollection.item.AddPanelCloseCallback(callback);
		panelCollection.ShowItemPanel();
	}

	public void ShowSpell(SpellData spell, Action callback)
	{
		panelCollection.item.SetData(spell);
		panelCollection.item.AddPanelCloseCallback(callback);
		panelCollection.ShowItemPanel();
	}

	public void ShowConfirmation(string message, Action<bool> callback, int listeningPlayerID = -1)
	{
		panelCollection.confirmation.SetData(message, listeningPlayerID);
		panelCollection.confirmation.AddConfirmationCallback(callback);
		panelCollection.ShowConfirmationPanel();
	}

	public void ShowQuestConfirmation(string message, string title, int level, Action<bool> callback)
	{
		panelCollection.confirmation.SetDataForQuest(message, title, level);
		panelCollection.confirmation.AddConfirmationCallback(callback);
		panelCollection.ShowConfirmationPanel();
	}

	public void ShowDialog(Dialog dialog, Action callback)
	{
		panelCollection.dialog.SetData(dialog);
		panelCollection.dialog.AddPanelCloseCallback(callback);
		panelCollection.ShowDialog();
	}

	/// <summary>
	/// Hides the instruction panel while rewards are shown and restores it before running the
	/// caller's callback.
	/// </summary>
	public void ShowQuestComplete(int gold, int exp, Action callback)
	{
		MakeInstructionPanelVisible(false);

		panelCollection.questComplete.SetData(gold, exp);
		panelCollection.questComplete.AddPanelCloseCallback(() => {
			MakeInstructionPanelVisible(true);
			callback();
		});
		panelCollection.ShowQuestCompletePanel();
	}

	public void ShowFullscreenDialog(string[] messages, Action callback)
	{
		panelCollection.fullscreenDialog.SetData(messages);
		panelCollection.fullscreenDialog.AddPanelCloseCallback(callback);
		panelCollection.ShowFullscreenDialogPanel();
	}

	/// <summary>
	/// A plain instruction turns off tutorial mode and resets the action ID.
	/// </summary>
	public void ShowInstruction(string message)
    {
		currentInstruction = message;

		showTutorialInstruction = false;
		tutorialActionId = -1;

		UpdateInstructionPanel();
    }

	public void ShowTutorialInstruction(string message, int actionId)
    {
		currentInstruction = message;

		showTutorialInstruction = true;
		tutorialActionId = actionId;

		UpdateInstructionPanel();
    }

	public void HideInstruction()
    {
		currentInstruction = null;
		UpdateInstructionPanel();
    }

	public void ShowTwoPlayerInstruction()
    {
		showTwoPlayerInstruction = true;
		UpdateInstructionPanel();
    }

	public void HideTwoPlayerInstruction()
    {
		// Refreshes only when the flag was set, so repeated hides do nothing.
		if(showTwoPlayerInstruction)
        {
			showTwoPlayerInstruction = false;
			UpdateInstructionPanel();
		}
    }

	public void ShowMonsterChestInstruction()
    {
		showMonsterChestInstruction = true;
		UpdateInstructionPanel();
    }

	public void HideMonsterChestInstruction()
    {
		showMonsterChestInstruction = false;
		UpdateInstructionPanel();
    }

	public void ShowGoldChestInstruction()
    {
		showGoldChestInstruction = true;
		UpdateInstructionPanel();
    }

	public void HideGoldChestInstruction()
    {
		showGoldChestInstruction = false;
		UpdateInstructionPanel();
	}

	private bool IsInstructionShown()
    {
		return panelCollection.instruction.baseCanvas.enabled;
    }
    #endregion

    bool showTwoPlayerInstruction;
    bool showMonsterChestInstruction;
    bool showGoldChestInstruction;
    bool showTutorialInstruction;
    string currentInstruction;

    /// <summary>
    /// The text is chosen by priority. Later checks overwrite earlier ones, so two-player beats
    /// gold chest, which beats monster chest, which beats currentInstruction. Special texts always
    /// use plain SetData; the tutorial form applies only to currentInstruction. Example:
    /// currentInstruction "X" with the gold-chest flag on shows the gold-chest text. With no text
    /// the panel is hidden. When instructionPanelVisible is false, the panel is hidden whatever the
    /// text.
    /// </summary>
    void UpdateInstructionPanel()
	{
		string instructionString = currentInstruction;
		bool specialInstruction = false;
		if(showMonsterChestInstruction)
		{
			instructionString = LocalizationHelper.Translate("Script/MONSTER_CHEST_INSTRUCTION");
			specialInstruction = true;
        }
		if(showGoldChestInstruction)
        {
			instructionString = LocalizationHelper.Translate("Script/GOLD_CHEST_INSTRUCTION");
			specialInstruction = true;
		}
		if(showTwoPlayerInstruction)
        {
			instructionString = LocalizationHelper.Translate("Script/TWO_PLAYERS_REQUIRED_INSTRUCTION");
			specialInstruction = true;
        }

		bool showInstruction = instructionString != null;
		if(showInstruction)
        {
			if(!specialInstruction && showTutorialInstruction)
            {
				panelCollection.instruction.SetDataForTutorial(instructionString, 0, tutorialActionId);
            }
            else
            {
				panelCollection.instruction.SetData(instructionString);
            }
		}
		else
        {
			panelCollection.HideInstructionPanel();
        }

		if(instructionPanelVisible)
        {
			if (showInstruction)
			{
				panelCollection.ShowInstructionPanel();
			}
		}
		else
        {
			panelCollection.HideInstructionPanel();
        }
	}

	public void ShowHUD(bool show)
    {
		hUDController.SetHUDVisibility(show);
    }

	/// <summary>
	/// Hides the HUD, world buttons and instruction panel; HideUpradePanel restores all three in
	/// the same order.
	/// </summary>
	public void ShowUpgradePanel(UpgradePanelType type)
    {
		ShowHUD(false);
		MakeWorldButtonsVisible(false);
		MakeInstructionPanelVisible(false);
		upgradePanelViewController.SetUpgradePanelType(type);
		upgradePanelViewController.Show();
    }

	public void HideUpradePanel()
    {
		upgradePanelViewController.Hide();
		ShowHUD(true);
		MakeWorldButtonsVisible(true);
		MakeInstructionPanelVisible(true);
    }

	/// <summary>
	/// Opens on the Options tab by default, while ToggleInventory defaults to Map; it does nothing
	/// if the inventory is already shown.
	/// </summary>
	public void ShowInventory(InventoryTabType tabType = InventoryTabType.Options)
    {
		if(!inventoryViewController.IsShown())
        {
			ToggleInventory(tabType);
		}
    }

	public void HideInventory()
    {
		if(inventoryViewController.IsShown())
        {
			ToggleInventory();
        }
    }

	/// <summary>
	/// Opening works only from the World input state. It pauses fully, pushes the None input state,
	/// shows the cursor, zooms the camera out in the overworld and hides the HUD, world buttons and
	/// instructions. Closing works only in the UI input state and undoes each of those steps. A
	/// request in any other state is ignored.
	/// </summary>
	public void ToggleInventory(InventoryTabType tabType = InventoryTabType.Map)
	{
		if(!inventoryViewController.IsShown())
		{
			if(Contexts.sharedInstance.input.inputState.value != InputState.World)
            {
				return;
            }

			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
			Contexts.sharedInstance.input.ShowCursor();

			if(ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
            {
				Contexts.sharedInstance.gUI.CreateZoomCommand(CameraZoomCommand.Out);
			}

			ShowHUD(false);
			MakeWorldButtonsVisible(false);
			MakeInstructionPanelVisible(false);

			inventoryViewController.Show(tabType);
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.inventoryOpenedSFX);
		}
		else
		{
			if (Contexts.sharedInstance.input.inputState.value != InputState.UI)
			{
				return;
			}

			inventoryViewController.Hide();

			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.input.HideCursor();

			if (ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
			{
				Contexts.sharedInstance.gUI.CreateZoomCommand(CameraZoomCommand.In);
			}

			ShowHUD(true);
			MakeWorldButtonsVisible(true);
			MakeInstructionPanelVisible(true);

			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.inventoryClosedSFX);
		}
	}

	public void ShowFullscreenImagePanel(Sprite sprite, float scale, float duration, Ease ease)
	{
		fullscreenImagePanel.SetData(sprite);
		fullscreenImagePanel.Show(scale, duration, ease);
	}

	public void HideFullscreenImagePanel()
	{
		fullscreenImagePanel.Hide();
	}

	public void ShowSavingPanel()
    {
		panelCollection.ShowLoadingPanel();
    }

	CanvasGroup questArrowAnchorCanvasGroup;
	CanvasGroup worldButtonAnchorCanvasGroup;

	/// <summary>
	/// SetUpdate(true) makes the DOTween fade ignore time scale, so it still runs while the game is
	/// paused. Interactable changes at once, before the fade finishes.
	/// </summary>
	public void MakeQuestArrowsVisible(bool visible, float fadeDuration = 0.5f)
    {
		questArrowAnchorCanvasGroup.DOFade(visible ? 1f : 0f, fadeDuration).SetUpdate(true);
		questArrowAnchorCanvasGroup.interactable = visible;
	}

	public void MakeWorldButtonsVisible(bool visible, float fadeDuration = 0.5f)
    {
		worldButtonAnchorCanvasGroup.DOFade(visible ? 1f : 0f, fadeDuration).SetUpdate(true);
		worldButtonAnchorCanvasGroup.interactable = visible;
    }

	/// <summary>
	/// When false, UpdateInstructionPanel keeps the panel hidden whatever text is set.
	/// </summary>
	bool instructionPanelVisible;
	void MakeInstructionPanelVisible(bool visible)
    {
		instructionPanelVisible = visible;
		UpdateInstructionPanel();
    }

	/// <summary>
	/// Resets the text, the two-player flag and the monster-chest flag without refreshing the
	/// panel.
	/// </summary>
	void ClearInstruction()
    {
		showTwoPlayerInstruction = false;
		showMonsterChestInstruction = false;
		currentInstruction = null;
    }

	bool isLevelListenerJustAdded;

	/// <summary>
	/// The HUD is visible only in the World input state. The value is written to the shared context
	/// and also applied directly to the HUD controller.
	/// </summary>
	void IInputStateListener.OnInputState(InputEntity entity, InputState value)
    {
		var cachedContext = Contexts.sharedInstance;

		bool showHUD = value == InputState.World;

		cachedContext.gUI.ReplaceHUDVisible(showHUD);
		hUDController.SetHUDVisibility(showHUD);
	}

	void IHUDVisibleListener.OnHUDVisible(GUIEntity entity, bool value)
    {
		hUDController.SetHUDVisibility(value);
    }

	/// <summary>
	/// A null quest hides the hint. Otherwise the localized title is shown, marked as a main quest
	/// unless it is a side quest.
	/// </summary>
	void ICurrentQuestListener.OnCurrentQuest(GameStateEntity entity, CatQuest.Data.QuestID questID)
	{
		if(questID != null)
        {
			string title = LocalizationHelper.GetQuestTitle(questID);
			ShowQuestHint(title, !questID.isSideQuest);
        }
		else
        {
			HideQuestHint();
        }
	}
}

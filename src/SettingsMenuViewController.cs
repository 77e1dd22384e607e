/*
 * Runs the in-game settings menu. Awake builds the navigable list of menu items, dropping the ones
 * the current platform does not offer. Each item is bound to saved settings, game state, input
 * state or audio through localized text and event listeners. ReInit rebuilds every item's text,
 * values and listeners, and each caller (show, language change, controller-count change) follows
 * it with UpdateView, which recomputes the highlighted row and pushes current values back into the
 * items. Input goes to HandleInput, which first offers it to the highlighted item and otherwise
 * moves the selection with wraparound. Hiding saves settings, and the title-screen and
 * button-bindings actions coordinate fades, input-state changes and scene-transition callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Linq;
using Rewired;

public class SettingsMenuViewController : InventorySubViewController, IInputHandler, ITransitionExitEndedListener
{
	[SerializeField]
	private ToggleMenuItem inputSystemTypeToggle;

	[SerializeField]
	private ToggleMenuItem gameModeToggle;

	[SerializeField]
	private ToggleMenuItem windowModeToggle;

	[SerializeField]
	private ToggleMenuItem resolutionToggle;
	
	[SerializeField]
	private ToggleMenuItem rumbleToggle;

	[SerializeField]
	private SliderMenuItem bgmVolumeSlider;

	[SerializeField]
	private SliderMenuItem sfxVolumeSlider;

	[SerializeField] 
	private SliderMenuItem controllerDeadZoneSlider;
	
	[SerializeField]
	private TextMenuItem controllerApplet;

	[SerializeField]
	private TextMenuItem gameCenter;

	[SerializeField]
	private TextMenuItem applyChanges;


	[SerializeField]
	private TextMenuItem changeProfile;

	[SerializeField]
	private TextMenuItem titleScreen;

	[SerializeField]
	private TextMenuItem buttonBindings;

	[SerializeField]
	private ButtonBindingsViewController buttonBindingsController;

	[SerializeField]
	MessagePanelViewController messagePanel;


	/// <summary>
	/// Holds only the items still present after Awake's platform pruning. Its order is the vertical
	/// navigation order, and selectionIndex indexes into it.
	/// </summary>
	List<InventoryMenuItem> menuItems;
	/// <summary>
	/// Set to -1 while touch input is active, meaning no row is highlighted. Otherwise UpdateView
	/// clamps it into the range of menuItems.
	/// </summary>
	int selectionIndex;
	InputContext inputContext;
	/// <summary>
	/// Unscaled time at which the SFX volume sample last played, used to throttle that sample while
	/// the slider is dragged.
	/// </summary>
	float lastThrot = 0f;

	/// <summary>
	/// Reused one-slot buffer for the Game Center sign-in text passed to ShowMessagePanel.
	/// </summary>
	private string[] messages = new string[1];
	/// <summary>
	/// Slot 0 is solo and slot 1 is co-op, so the toggle index lines up with the int cast of
	/// GameMode used by SetSelectionIndex.
	/// </summary>
	private string[] multiplayerValues = new string[2];

	void Awake()
	{
		inputContext = Contexts.sharedInstance.input;


		// The entries listed here set the base order. Every item removed below is also
		// deactivated, so hidden items can be neither seen nor reached by navigation.
		menuItems = new List<InventoryMenuItem>()
		{
			inputSystemTypeToggle,
			windowModeToggle,
			resolutionToggle,
			gameModeToggle,
			rumbleToggle,
			bgmVolumeSlider,
			sfxVolumeSlider,
			controllerDeadZoneSlider,
			controllerApplet,
			buttonBindings,
			gameCenter,
			applyChanges,
			changeProfile,
			titleScreen,
		};

		Platform platform = Contexts.sharedInstance.config.platform.value;

		// Window mode, resolution, apply changes and button bindings survive only on Windows and
		// MacOS.
		bool platformSupportsConfiguringResolution = platform == Platform.Windows || platform == Platform.MacOS;

		if (!platformSupportsConfiguringResolution)
		{
			windowModeToggle.gameObject.SetActive(false);
			resolutionToggle.gameObject.SetActive(false);
			applyChanges.gameObject.SetActive(false);
			buttonBindings.gameObject.SetActive(false);
			menuItems.Remove(windowModeToggle);
			menuItems.Remove(resolutionToggle);
			menuItems.Remove(applyChanges);
			menuItems.Remove(buttonBindings);
		}
		
		//game center? (only iOS/tvOS/macOS)
		bool platformSupportsGameCenter = platform == Platform.iOS || platform == Platform.MacOS || platform == Platform.tvOS;

		// Game Center and rumble never both stay. On iOS, MacOS and tvOS the rumble toggle is
		// removed, and everywhere else the Game Center item is removed.
		if (!platformSupportsGameCenter)
		{
			gameCenter.gameObject.SetActive(false);
			menuItems.Remove(gameCenter);
		}
		else
		{
			rumbleToggle.gameObject.SetActive(false);
			menuItems.Remove(rumbleToggle);
		}

		//input system type toggle (only iOS/Android)
		bool platformSupportsInputSystemConfiguration = platform == Platform.iOS || platform == Platform.Android;
		if (!platformSupportsInputSystemConfiguration)
		{
			inputSystemTypeToggle.gameObject.SetActive(false);
			menuItems.Remove(inputSystemTypeToggle);
		}

		//controller applet (only Switch)
		bool platformSupportsControllerApplet = platform == Platform.Switch;
		// The dead zone slider is tied to the same Switch check as the controller applet, so both
		// exist only on Switch.
		if (!platformSupportsControllerApplet)
		{
			controllerApplet.gameObject.SetActive(false);
			menuItems.Remove(controllerApplet);
			
			controllerDeadZoneSlider.gameObject.SetActive(false);
			menuItems.Remove(controllerDeadZoneSlider);

		}

		// Change profile is hidden and removed on every platform.
		changeProfile.gameObject.SetActive(false);
		menuItems.Remove(changeProfile);

		// Hover listeners are attached only to the items that survived pruning.
		foreach (InventoryMenuItem item in menuItems)
		{
			item.OnPointerEnterRelay.AddListener
			(
				(_) =>
				{
					// Hovering changes the selection only while the input state is UI, so pointer
					// movement during other states leaves the highlight alone.
					if(Contexts.sharedInstance.input.inputState.value != InputState.UI) return;
					// The lambda captures the loop's item, so each hover resolves that item's own
					// index in menuItems.
					selectionIndex = menuItems.IndexOf(item);
					UpdateView();
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				}
			);

			item.SetSelected(false);
		}

		// The message panel is prepared once here and left with its canvas disabled until
		// ShowMessagePanel needs it.
		InitializeMessagePanel();
	}

	public void Initialize()
	{
		// Each call adds one subscription to each event, so every Initialize should be matched by
		// one Teardown.
		LocalizationHelper.OnLanguageChanged += OnLanguageChanged;
		
		SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerCountChanged.AddListener(OnControllerCountChanged);
	}

	public void Teardown()
	{
		LocalizationHelper.OnLanguageChanged -= OnLanguageChanged;
		
		SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerCountChanged.RemoveListener(OnControllerCountChanged);
		
	}

	protected override void OnBeforeShow()
	{
		// Repeated show calls are ignored until OnAfterHide clears shown.
		if (shown) return;

		// Clears the flag that ReturnToTitle uses to ignore repeat presses, so each new visit to
		// the menu can return to the title once.
		Contexts.sharedInstance.gameState.isReturningToTitle = false;

		// Each opening of the menu starts on the first item, or on no item under touch input once
		// UpdateView runs.
		selectionIndex = 0;
		
		// Re-enables input handling, which ShowButtonBindings switches off while its sub-view is
		// open.
		willHandleInput = true;
		ReInit();
		UpdateView();
		
		shown = true;
	}

	protected override void OnAfterHide()
	{
		if (!shown) return;

		// Clears every highlight so the next show starts with a clean view.
		foreach (InventoryMenuItem item in menuItems) item.SetSelected(false);
		
		// Persists settings on every hide with the no-argument Save. ApplyChanges uses Save(true)
		// instead.
		Contexts.sharedInstance.framework.savedSettings.value.Save();

		shown = false;
	}

	void OnLanguageChanged(string languageName)
	{
		ReInit();
		
		UpdateView();
	}

	/// <summary>
	/// Each Initialize* call below clears its item's listeners with RemoveAll before adding new
	/// ones, so calling this repeatedly never stacks handlers. It also re-reads translations and
	/// current values.
	/// </summary>
	void ReInit()
	{
		InitializeInputSystemToggle();
		
		InitializeWindowModeToggle();

		InitializeResolutionToggle();
		
		InitializeRumbleToggle();

		InitializeBGMSlider();

		InitializeSFXSlider();

		InitializeGameModeToggle();
		
		InitializeControllerDeadZoneSlider();
		
		InitializeControllerAppletButton();

		InitializeChangeProfileButton();

		InitializeGameCenter();

		InitializeButtonBindingsButton();
		
		InitializeApplyChangesButton();

		InitializeTitleScreenButton();
	}

	void InitializeInputSystemToggle()
	{
		string[] values = new string[] {
			LocalizationHelper.Translate("Script/INPUTTYPE_TOUCH"),
			LocalizationHelper.Translate("Script/INPUTTYPE_CONTROLLER"),
		};

		inputSystemTypeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_INPUTTYPE"));
		inputSystemTypeToggle.SetValues(values);
		inputSystemTypeToggle.SetSelectionIndex((int)Contexts.sharedInstance.input.inputSystemType.value);

		inputSystemTypeToggle.OnMenuItemToggle.RemoveAll();
		inputSystemTypeToggle.OnMenuItemToggle.AddListener
		(
			(index) =>
			{
				// The handler ignores the index it receives and always flips the current input
				// system type.
				InputSystemType newInputSystemType = Contexts.sharedInstance.input.inputSystemType.value;
				bool controllersAvailable = SingletonMonoBehaviour<ControllerManager>.Instance.GetControllerCount() > 0;
				// Console to Touch is always allowed, but Touch to Console needs at least one
				// controller. For example, Touch with zero controllers falls through to the
				// warning instead.
				if(((newInputSystemType == InputSystemType.Touch && controllersAvailable) || (newInputSystemType == InputSystemType.Console)))
				{
					newInputSystemType = newInputSystemType == InputSystemType.Console ? InputSystemType.Touch : InputSystemType.Console;
					Contexts.sharedInstance.input.ReplaceInputSystemType(newInputSystemType);
					inputSystemTypeToggle.SetSelectionIndex((int)newInputSystemType);
					GameMode gameMode = Contexts.sharedInstance.gameState.gameMode.value;
					// Two-player mode is not kept under touch input, so switching to Touch forces
					// single player.
					if(newInputSystemType == InputSystemType.Touch && gameMode == GameMode.TwoPlayer)
					{
						Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
					}
					UpdateView();
				}
				else
				{
					// When the warning closes, the toggle is put back to index 0, redrawn, and a
					// button sound plays. The input type itself was never changed.
					SingletonMonoBehaviour<ControllerManager>.Instance.ShowControllerWarning(LocalizationHelper.Translate("Script/CONTROLLER_PREPARECONTROLLER_APPLE"), () => {
						inputSystemTypeToggle.SetSelectionIndex(0);
						inputSystemTypeToggle.UpdateView();
						Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
					});
				}
			}
		);

	}

	void InitializeGameCenter()
	{
		gameCenter.SetText(LocalizationHelper.Translate("Script/APPLE_GAMECENTER"));

		gameCenter.OnMenuItemSubmit.RemoveAll();
		gameCenter.OnMenuItemSubmit.AddListener
		(
			() => 
			{
				// Without authentication a sign-in message is shown. Otherwise the achievements UI
				// opens.
				if(!SingletonMonoBehaviour<GameServiceManager>.Instance.authenticated)
				{
					//show need to sign in message panel
					messages[0] = LocalizationHelper.Translate("Script/GAMECENTER_SIGNIN");
					ShowMessagePanel(messages);	
				}
				else
				{
					SingletonMonoBehaviour<GameServiceManager>.Instance.ShowAchievementsUI();
				}
			}
		);

	}

	void InitializeGameModeToggle ()
	{
		multiplayerValues[0] = LocalizationHelper.Translate("Script/GAMEMODE_SOLO");
		multiplayerValues[1] = LocalizationHelper.Translate("Script/GAMEMODE_COOP");

		gameModeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_MULTIPLAYER_LABEL"));
		gameModeToggle.SetValues(multiplayerValues);
		// The selection comes from the game state, not from the toggle's own index.
		gameModeToggle.SetSelectionIndex((int)Contexts.sharedInstance.gameState.gameMode.value);

		gameModeToggle.OnMenuItemToggle.RemoveAll();
		gameModeToggle.OnMenuItemToggle.AddListener
		(
			(index) =>
			{
				GameMode gameMode = Contexts.sharedInstance.gameState.gameMode.value;
				
				//on Switch we proceed directly to the controller applet
				if(Contexts.sharedInstance.config.platform.value == Platform.Switch)
				{
					// On Switch the toggle does not change the mode itself. It opens the applet
					// with a two-player or single-player support type based on the current mode.
					ControllerSupportApplet.ControllerSupportType controllerSupportType = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? ControllerSupportApplet.ControllerSupportType.TWO_PLAYERS : ControllerSupportApplet.ControllerSupportType.SINGLE_PLAYER;
					SingletonMonoBehaviour<ControllerSupportApplet>.Instance.ShowApplet(controllerSupportType);
					return;
				}
				

				//disable 2nd player
				if(gameMode == GameMode.TwoPlayer)
				{
					// Turning co-op off also stops player 2 in Rewired before switching to single
					// player.
					ReInput.players.GetPlayer(1).isPlaying = false;//disable player 2
					SingletonMonoBehaviour<ControllerManager>.Instance.StartAssignment();//disable assignment in case it's in process
					SingletonMonoBehaviour<ControllerManager>.Instance.EndAssignment();//disable assignment in case it's in process
					Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
					UpdateView();
				}

				//enabling Coop mode
				else
				{
					//check to see if there are 2 controllers available
					if(!IsCoopEnabled())
					{
						// With fewer than two controllers, input is pushed to None while the
						// warning is up. The close callback forces single player and pops that
						// state again, so push and pop stay balanced.
						Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
						SingletonMonoBehaviour<ControllerManager>.Instance.ShowControllerWarning(LocalizationHelper.GetControllerWarning(), () =>
						{
							Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
							UpdateView();
							Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
						});
					}
					else if(gameMode == GameMode.SinglePlayer && IsCoopEnabled())
					{
						// Entered only from single player with at least two controllers. The
						// current input type is remembered so a failed assignment can restore it.
						Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
						InputSystemType currentInputSystemType = Contexts.sharedInstance.input.inputSystemType.value;
						// Console input and two-player mode are set before the assignment UI
						// opens, so the view already shows co-op while controllers are being
						// assigned.
						Contexts.sharedInstance.input.ReplaceInputSystemType(InputSystemType.Console);

						Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);
						UpdateView();
						SingletonMonoBehaviour<ControllerManager>.Instance.ShowControllerAssignmentInterface
						(
							(success) =>
							{
								Player p2 = ReInput.players.GetPlayer(1);
								// Both branches pop the None state pushed above exactly once.
								// Success starts player 2, sets the UI input state and toggles the
								// inventory. Failure stops player 2 and reverts the game mode and
								// input type.
								if(success)
								{
									Debug.Log("Controller assignment succeeded");
									p2.isPlaying = true;
									Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
									Contexts.sharedInstance.input.inputState.value = InputState.UI;
									
									Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
								}
								else
								{
									Debug.Log("Controller assignment failed");
									p2.isPlaying = false;
									Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
									Contexts.sharedInstance.input.ReplaceInputSystemType(currentInputSystemType);
									Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
								}

								UpdateView();

							}
						);
					}
				}
			}
		);
	}

	void InitializeWindowModeToggle()
	{
		windowModeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_LABEL"));

		string[] values = new string[] {
			LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_FULLSCREEN"),
			LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_WINDOWED"),
		};

		windowModeToggle.SetValues(values);
		// Index 0 is fullscreen and 1 is windowed.
		windowModeToggle.SetSelectionIndex(Contexts.sharedInstance.framework.savedSettings.value.isFullScreen ? 0 : 1);
		windowModeToggle.OnMenuItemToggle.RemoveAll();
		windowModeToggle.OnMenuItemToggle.AddListener
		(
			(int index) => 
			{
				bool isFullScreen = index == 0;
				// Only the saved setting changes here. ApplyChanges is the path in this class that
				// calls ApplySettings.
				Contexts.sharedInstance.framework.savedSettings.value.isFullScreen = isFullScreen;
			}
		);

	}
	
	void InitializeResolutionToggle()
	{
		SavedSettings settings = Contexts.sharedInstance.framework.savedSettings.value;
		
		resolutionToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_RESOLUTION"));

		// Screen.resolutions can list one size several times, once per refresh rate. Formatting as
		// width x height drops the rate, and Distinct collapses the repeats; for example,
		// 1920x1080 at 60 Hz and at 144 Hz become one entry.
		Resolution[] resolutions = Screen.resolutions;

		string[] resolutionValues = new string[resolutions.Length];

		for(int i = 0; i < resolutions.Length; i++)
		{
			Resolution res = resolutions[i];
			resolutionValues[i] = string.Format("{0}x{1}", res.width, res.height);
		}

		resolutionValues = resolutionValues.Distinct().ToArray(); //convert to array                        

		resolutionToggle.IgnoreRTL = true;

		resolutionToggle.SetValues(resolutionValues);

		// If the saved size is not in the list, IndexOf returns -1 and Max turns it into 0,
		// selecting the first entry.
		int index = Mathf.Max(0, Array.IndexOf(resolutionValues, string.Format("{0}x{1}", settings.resolutionWidth, settings.resolutionHeight)));

		resolutionToggle.SetSelectionIndex(index);

		resolutionToggle.OnMenuItemToggle.RemoveAll();
		resolutionToggle.OnMenuItemToggle.AddListener
		(
			(int idx) => 
			{
				// The handler captures the deduplicated array, so idx maps to the same strings the
				// toggle shows. Splitting on 'x' recovers width and height, which are written to
				// the saved settings.
				string dimensions = resolutionValues[idx];

				string[] resolutionComponents = dimensions.Split('x');

				settings.resolutionWidth = int.Parse(resolutionComponents[0]);
				settings.resolutionHeight = int.Parse(resolutionComponents[1]);
			}
		);

	}

	void InitializeBGMSlider()
	{
		bgmVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_BGMVOLUME"));
		// The stored setting is passed straight through as the slider's normalized position.
		bgmVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.bgmVolume);
		bgmVolumeSlider.OnValueChanged.RemoveAll();
		bgmVolumeSlider.OnValueChanged.AddListener
		(
			(float value) => 
			{
				// Updates both the saved value and the live BGM volume on every change.
				Contexts.sharedInstance.framework.savedSettings.value.bgmVolume = value;
				Contexts.sharedInstance.audio.ReplaceBGMVolume(value);
			}
		);

	}

	void InitializeSFXSlider()
	{
		sfxVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_SFXVOLUME"));
		sfxVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.sfxVolume);
		sfxVolumeSlider.OnValueChanged.RemoveAll();
		sfxVolumeSlider.OnValueChanged.AddListener
		(
			(float value) => 
			{
				Contexts.sharedInstance.framework.savedSettings.value.sfxVolume = value;
				Contexts.sharedInstance.audio.ReplaceSFXVolume(value);
				// Uses unscaled time, so throttling works while the game's time scale is zero.
				// With a throttle of 0.2 s and changes at 1.00, 1.05 and 1.25 s, the sample plays
				// at 1.00 and 1.25.
				var stamp = Time.unscaledTime;
				if (stamp - lastThrot >= SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.sfxSoundThrottle)
                {
					lastThrot = stamp;
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.sfxVolumeSample);
				}
			}
		);

	}

	void InitializeApplyChangesButton()
	{
		// This button persists and applies settings in one step, through ApplyChanges.
		applyChanges.SetText(LocalizationHelper.Translate("Script/OPTIONS_APPLYCHANGES"));

		applyChanges.OnMenuItemSubmit.RemoveAll();
		applyChanges.OnMenuItemSubmit.AddListener
		(
			() => 
			{
				ApplyChanges();
			}
		);

	}

	/// <summary>
	/// Left empty. The item it would configure is removed in Awake.
	/// </summary>
	void InitializeChangeProfileButton()
	{
	}

	void InitializeTitleScreenButton()
	{
		titleScreen.SetText(LocalizationHelper.Translate("Script/OPTIONS_TITLESCREEN"));

		titleScreen.OnMenuItemSubmit.RemoveAll();
		titleScreen.OnMenuItemSubmit.AddListener(ReturnToTitle);

	}

	void InitializeControllerAppletButton()
	{
		controllerApplet.SetText(LocalizationHelper.Translate("Script/OPTIONS_CONTROLLERAPPLET"));

		controllerApplet.OnMenuItemSubmit.RemoveAll();
		controllerApplet.OnMenuItemSubmit.AddListener(ShowControllerApplet);
	}

	void InitializeControllerDeadZoneSlider()
	{
		controllerDeadZoneSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_CONTROLLER_DEADZONE"));
		// Slider position comes directly from the saved dead zone value.
		controllerDeadZoneSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.controllerDeadZone);
		controllerDeadZoneSlider.OnValueChanged.RemoveAll();
		controllerDeadZoneSlider.OnValueChanged.AddListener
		(
			(float value) => 
			{
				Contexts.sharedInstance.framework.savedSettings.value.controllerDeadZone = value;

				//update the player CalibrationMap for all controllers
				for (int i = 0; i < ReInput.players.playerCount; i++)
				{
					// Every joystick of every Rewired player gets the value mapped by
					// ControllerManager.GetDeadZone on axes 0 and 1. Other axes are left
					// untouched.
					Player player = ReInput.players.GetPlayer(i);
					for (int j = 0; j < player.controllers.joystickCount; j++)
					{
						Joystick controller = player.controllers.Joysticks[j];
						float deadZone = ControllerManager.GetDeadZone(value);
						controller.calibrationMap.GetAxis(0).deadZone = deadZone;
						controller.calibrationMap.GetAxis(1).deadZone = deadZone;
					}
				}

			}
		);

	}

	void InitializeButtonBindingsButton()
	{
		buttonBindings.SetText(LocalizationHelper.Translate("Script/OPTIONS_BUTTONBINDINGS"));

		buttonBindings.OnMenuItemSubmit.RemoveAll();
		buttonBindings.OnMenuItemSubmit.AddListener
		(
			() => 
			{
				ShowButtonBindings();
			}
		);
	}

	void UpdateView()
	{
		// Under touch input the selection becomes -1. Otherwise it is clamped to [0, Count-1]; for
		// example, 9 with 7 items becomes 6.
		selectionIndex = (int)inputContext.inputSystemType.value == (int)InputSystemType.Touch ? -1 : Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);

		inputSystemTypeToggle.SetSelectionIndex((int)inputContext.inputSystemType.value);

		gameModeToggle.SetSelectionIndex((int)Contexts.sharedInstance.gameState.gameMode.value);

		bgmVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.bgmVolume);

		sfxVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.sfxVolume);

		controllerDeadZoneSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.controllerDeadZone);

		// Exactly one item, or none when the index is -1, ends up selected, and every item is
		// redrawn.
		for (int i = 0; i < menuItems.Count; i++)
		{
			menuItems[i].SetSelected(i == selectionIndex);
			menuItems[i].UpdateView();
		}
	}

	/// <summary>
	/// Public switch for input handling. ShowButtonBindings clears it, and the button bindings hide
	/// callback sets it again.
	/// </summary>
	public bool willHandleInput = false;
	bool shown = false;

	bool IInputHandler.HandleInput(int playerId, UIInputActions action)
	{
		// While disabled, returns true, the same value it returns for input an item consumed.
		if(!willHandleInput)
		{
			return true;
		}

		bool consumed = false;

		//send directional input to item to handle and see if it consumes it
		consumed = selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerId, action);

		// The highlighted item gets the first chance at the input, for example a toggle or slider
		// reacting to left and right.
		if (consumed) return true;

		//if it doesn't consume it pass to this menu to handle
		int newSelectionIndex = selectionIndex;

		switch(action)
		{
			case UIInputActions.Up:
				// Up from the first row wraps to the last, and Down from the last row wraps to 0
				// through the modulo. Under touch input UpdateView resets any new index back to
				// -1.
				newSelectionIndex = (newSelectionIndex == 0) ? (menuItems.Count - 1) : (newSelectionIndex - 1);
				break;

			case UIInputActions.Down:
				newSelectionIndex = (newSelectionIndex + 1) % menuItems.Count;
				break;

			default:
				consumed = false;
				break;
			
		}

		if (newSelectionIndex != selectionIndex)
		{
			selectionIndex = newSelectionIndex;
			UpdateView();
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
		}

        // consumed is still false at this point, so the return is false for anything the
        // highlighted item did not take, including Up and Down.
        return consumed;
	}

	void ShowControllerApplet()
	{
		if(Contexts.sharedInstance.config.platform.value == Platform.Switch)
		{
			// Opens the applet with support type NONE, unlike the game-mode toggle, which passes
			// the player count.
			ControllerSupportApplet.ControllerSupportType controllerSupportType = ControllerSupportApplet.ControllerSupportType.NONE;

			SingletonMonoBehaviour<ControllerSupportApplet>.Instance.ShowApplet(controllerSupportType);
		}
	}

	void ApplyChanges()
	{
		// Settings are saved before they are applied, then a button sound plays.
		Contexts.sharedInstance.framework.savedSettings.value.Save(true);
		Contexts.sharedInstance.framework.savedSettings.value.ApplySettings();
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
	}

	void ReturnToTitle()
	{
		// Blocks repeat presses until OnBeforeShow resets the flag on a later visit.
		if(Contexts.sharedInstance.gameState.isReturningToTitle)
		{
			return;
		}

		Contexts.sharedInstance.gameState.isReturningToTitle = true;

		//kill all sounds
		Contexts.sharedInstance.audio.StopBGM(fadeDuration:.5f);
		Contexts.sharedInstance.audio.StopAmbient(fadeDuration:.5f);

        //fade the black mask up
        GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
		gui.isReturningToTitle = true;
		BlackMaskViewController blackMask = gui.panelCollection.blackMask;
		blackMask.gameObject.SetActive(true);
		UnityEngine.UI.Image maskImage = blackMask.image;
		// Stops any running tween on the mask image before its alpha is forced to 0, so an earlier
		// fade cannot overwrite it.
		maskImage.DOKill();
		Color maskColor = maskImage.color;
		maskColor.a = 0f;
		maskImage.color = maskColor;

		//close the inventory
		gui.ToggleInventory(InventoryTabType.Map);

		//save player progress data
		Contexts.sharedInstance.gameState.SavePlayerProgress();

		// Sets the input state to None directly rather than pushing, so there is no matching pop.
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

		//prevent any immediate input on controller with two players
		Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
		
		//listen for transition exit ended
		Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);

		// The exit-ended listener is registered before the scene change is requested, and it
		// removes itself in OnTransitionExitEnded.
		Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.titleSceneData, SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.cameraTransitionData);
	}

	public void OnTransitionExitEnded(FrameworkEntity entity)
	{
		// Unregisters first, so this handler runs once per return, then hides the mask and clears
		// the GUI's returning flag.
		Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this);
		GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
		gui.panelCollection.blackMask.gameObject.SetActive(false);
		gui.isReturningToTitle = false;
	}

	//gets called when controllerfound or controller lost
	public void UpdateGameModeToggleItem(bool enabled)
	{
		// Rebuilds the game-mode toggle's text, values and selection the same way
		// InitializeGameModeToggle does, but leaves its listeners alone. The enabled argument is
		// only logged.
		Debug.Log(string.Format("[GA][SettingsMenuViewController][UpdateGameModeToggleItem] : enabled={0}", enabled));

		multiplayerValues[0] = LocalizationHelper.Translate("Script/GAMEMODE_SOLO");
		multiplayerValues[1] = LocalizationHelper.Translate("Script/GAMEMODE_COOP");

		gameModeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_MULTIPLAYER_LABEL"));
		gameModeToggle.SetValues(multiplayerValues);
		gameModeToggle.SetSelectionIndex((int)Contexts.sharedInstance.gameState.gameMode.value);

		gameModeToggle.UpdateView();
	}

	bool IsCoopEnabled()
	{
		// Co-op needs more than one controller, while switching input to Console needs only one.
		return SingletonMonoBehaviour<ControllerManager>.Instance.GetControllerCount() > 1;
	}

	void ShowButtonBindings()
	{
		// Re-entry is blocked until the bindings view's hide callback sets willHandleInput back to
		// true.
		if(!willHandleInput)
		{
			return;
		}

		willHandleInput = false;
		
		//fade out the view controller
		Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(0, .25f)
		.SetUpdate(true).OnComplete
		(
			() =>
			{
				//disable raycast target and input
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvas.enabled = false;
				// Once the fade to 0 completes, the inventory canvas is also disabled and stops
				// taking interaction and raycasts.
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.interactable = false;
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.blocksRaycasts = false;
			}
		);

		//button bindings view subscribe to close event
		buttonBindingsController.OnClose.RemoveAll();
		// RemoveAll drops close listeners left by earlier openings, so a close runs this handler
		// once. All tweens here use SetUpdate(true), so they run on unscaled time.
		buttonBindingsController.OnClose.AddListener
		(
			() =>
			{
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);

				//enable raycast target and input for inventory view
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvas.enabled = true;
				// Interaction is restored immediately on close, while the fades that follow finish
				// over 0.25 s.
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.interactable = true;
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.blocksRaycasts = true;



				//fade in the view controller
				Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(1f, 0.25f).SetUpdate(true).OnComplete
				(
					() =>
					{
					}
				);

				//hide the buttonbindings view controller
				buttonBindingsController.Hide(
				() =>
				{
					// Input handling resumes only after the bindings view reports it has finished
					// hiding.
					willHandleInput = true;
				}
				);

				//fade out the black BG
				//use available properties to fade out
				//because we shut off the canvas
				buttonBindingsController.blackBackgroundCanvasGroup.DOFade(0, .25f)//ButtonBindingsController is not set up to listen for fade out
					.SetUpdate(true).OnComplete
					(
						() =>
						{

						}
					);

				//make sure we fade out the button bindings canvas
				buttonBindingsController.CanvasGroup.DOFade(0, .25f)
					.SetUpdate(true).OnComplete
					(
						() =>
						{
							//after the button bindings canvas has faded out --

							//fade in the settings canvas
							Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(1f, 0.25f)
								.SetUpdate(true).OnComplete
								(
									() =>
									{
										//enable raycast target and input for inventory view
										Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvas.enabled = true;										
									}
								);

							//enable canvas in this function, which will also happen in onComplete (but with a delay)
							//need to turn canvas on sooner in order to allow button flash
							canvas.enabled = true;
						}
					);
			}
		);

		//fade out the view controller
		Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(0, .25f)
		.SetUpdate(true).OnComplete
		(
			() =>
			{
			}
		);

		// The close listener is in place before the bindings view is shown.
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
		buttonBindingsController.ShowInTitle();
	}

	void InitializeRumbleToggle()
	{
		rumbleToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_RUMBLE_LABEL"));

		string[] values = new string[] {
			LocalizationHelper.Translate("Script/OPTIONS_ON"),
			LocalizationHelper.Translate("Script/OPTIONS_OFF"),
		};

		rumbleToggle.SetValues(values);
		// Index 0 is on and 1 is off.
		rumbleToggle.SetSelectionIndex(Contexts.sharedInstance.framework.savedSettings.value.rumble ? 0 : 1);
		rumbleToggle.OnMenuItemToggle.RemoveAll();
		rumbleToggle.OnMenuItemToggle.AddListener
		(
			(int index) => 
			{
				bool isRumble = index == 0;
				Contexts.sharedInstance.framework.savedSettings.value.rumble = isRumble;
				// Turning rumble on triggers MediumRumble for players 0 and 1. Turning it off only
				// stores the setting.
				if(isRumble)
				{
					SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(0);
					SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(1);
				}
			}
		);

	}

	void OnControllerCountChanged(int count)
	{
		// A controller-count change rebuilds every item, including the co-op and input-type states
		// that depend on it.
		ReInit();
		UpdateView();
	}

	void InitializeMessagePanel()
	{
		messagePanel.Initialize();
		messagePanel.OnHidePanel.RemoveAll();
		// The hide hook calls its continuation at once, so hiding proceeds without waiting on any
		// animation.
		messagePanel.OnHidePanel.AddListener((p, c) => c()); //call callback immediately
		messagePanel.baseCanvas.enabled = false;
	}
		
	void ShowMessagePanel(string[] messages)
	{
		// The canvas is enabled at alpha 0 and faded to 1 over 0.25 s of unscaled time.
		messagePanel.baseCanvas.enabled = true;

		messagePanel.baseCanvasGroup.alpha = 0;
		
		//fade back in
		//can use available SetUpdate type properties to fade back in
		//because we turn canvas back on
		messagePanel.baseCanvasGroup.DOFade(1f, 0.25f).SetUpdate(true);

		// The panel is shown with no icon.
		Sprite iconSprite = null;

		messagePanel.SetData(messages, iconSprite);

		// HideMessagePanel fades the canvas out and disables it once the fade ends.
		messagePanel.AddPanelCloseCallback(HideMessagePanel);

		//show the message panel
		messagePanel.Show();

	}

	void HideMessagePanel()
	{
		//make sure we fade out the message panel canvas
		messagePanel.baseCanvasGroup.DOFade(0, .25f)
			.SetUpdate(true).OnComplete
			(
				() =>
				{
					//after the message panel canvas has faded out, disable it
					messagePanel.baseCanvas.enabled = false;
				}
			);
	}
}

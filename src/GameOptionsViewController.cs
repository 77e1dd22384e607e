/*
 * Runs the options menu. Awake puts the menu items in a navigation list, drops the ones the
 * current platform does not use, and hooks pointer hover to the selection. ReInit fills each
 * item's localized text and current value from the shared saved settings and rebinds its
 * listeners. After Initialize subscribes to language and controller-count changes, ReInit runs
 * again on those events. While the menu is shown, UI input goes to the selected item first and
 * otherwise moves selectionIndex; edits are written into saved settings at once. Close saves and
 * dispatches OnClose, and the language and button-binding sub-views hide this canvas and block
 * input until they close.
 */
#define ENABLE_LOGGING

using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameOptionsViewController : BaseViewController, IUIInputListener {

	[SerializeField]
	ToggleMenuItem inputSystemTypeToggle;

	[SerializeField]
	ToggleMenuItem windowModeToggle;

	[SerializeField]
	ToggleMenuItem resolutionToggle;

	[SerializeField]
	ToggleMenuItem rumbleToggle;

	[SerializeField]
	SliderMenuItem bgmVolumeSlider;

	[SerializeField]
	SliderMenuItem sfxVolumeSlider;

	[SerializeField]
	SliderMenuItem controllerDeadZoneSlider;

	[SerializeField]
	TextMenuItem changeLanguage;

	[SerializeField]
	TextMenuItem buttonBindings;

	[SerializeField]
	TextMenuItem controllerApplet;

	[SerializeField]
	TextMenuItem changeProfile;

	[SerializeField]
	TextMenuItem gameCenter;

	[SerializeField]
	TextMenuItem applyChanges;

	[SerializeField]
	TextMenuItem saveAndClose;

	[SerializeField]
	BackButton backButton;

	[SerializeField]
	MessagePanelViewController messagePanel;

	/// <summary>
	/// Index into menuItems of the highlighted item. UpdateView sets it to -1 in touch mode so that
	/// no item is highlighted.
	/// </summary>
	int selectionIndex;
	/// <summary>
	/// One-slot buffer handed to the message panel; its entry is overwritten before each show.
	/// </summary>
	string[] messages = new string[1];

	[SerializeField]
	LanguageSelectViewController languageSelect;

	[SerializeField]
	ButtonBindingsViewController buttonBindingsController;

	/// <summary>
	/// The order of this list is the Up/Down navigation order, and hover finds an item's index
	/// here. Items removed from it cannot be reached by navigation.
	/// </summary>
	List<InventoryMenuItem> menuItems = new List<InventoryMenuItem>();

	public Relay OnProfileSelect = new Relay();

	public Relay OnClose = new Relay();

	/// <summary>
	/// Gates controller and keyboard input and the opening of sub-views. It is false while the menu
	/// is hidden, after Close, and while a sub-view is open.
	/// </summary>
	bool willHandleInput;

	InputContext inputContext;

	/// <summary>
	/// Unscaled time at which the SFX volume sample last played, used to throttle it.
	/// </summary>
	private float lastThrot = 0f;

	void Awake()
	{
		inputContext = Contexts.sharedInstance.input;

		menuItems = new List<InventoryMenuItem>() {
			inputSystemTypeToggle,
			windowModeToggle,
			resolutionToggle,
			rumbleToggle,
			bgmVolumeSlider,
			sfxVolumeSlider,
			controllerDeadZoneSlider,
			controllerApplet,
			changeLanguage,
			buttonBindings,
			gameCenter,
			applyChanges,
			changeProfile,
			saveAndClose,
		};

		// Each platform check both hides an item's object and removes it from the list, so the
		// item is neither drawn nor navigable. On Switch, for example, the list ends up as rumble,
		// BGM, SFX, dead zone, controller applet, language, and save and close.
		Platform platform = Contexts.sharedInstance.config.platform.value;
		if (platform != Platform.MacOS && platform != Platform.Windows)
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

		// Apple platforms show Game Center and lose rumble; all other platforms keep rumble and
		// lose Game Center.
		if (platform != Platform.iOS && platform != Platform.MacOS && platform != Platform.tvOS)
		{
			gameCenter.gameObject.SetActive(false);
			menuItems.Remove(gameCenter);
		}
		else
		{
			rumbleToggle.gameObject.SetActive(false);
			menuItems.Remove(rumbleToggle);
		}

		if (platform != Platform.iOS && platform != Platform.Android)
		{
			menuItems.Remove(inputSystemTypeToggle);
			inputSystemTypeToggle.gameObject.SetActive(false);
		}

		if (platform != Platform.Switch)
		{
			controllerApplet.gameObject.SetActive(false);
			menuItems.Remove(controllerApplet);
			controllerDeadZoneSlider.gameObject.SetActive(false);
			menuItems.Remove(controllerDeadZoneSlider);
		}

		if (platform != Platform.XboxOne)
		{
			changeProfile.gameObject.SetActive(false);
			menuItems.Remove(changeProfile);
		}

		// These hover listeners are added only once, here. Each lambda looks up its item's index
		// at event time, and it ignores hover unless the input state is UI.
		foreach (InventoryMenuItem item in menuItems)
		{
			item.OnPointerEnterRelay.AddListener((eventData) => 
			{
				if (Contexts.sharedInstance.input.inputState.value != InputState.UI) return;
				selectionIndex = menuItems.IndexOf(item);
				UpdateView();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
			});
		}

		// Gives every item its text and values before the first show.
		ReInit();
	}

	/// <summary>
	/// Pair this with Teardown, which removes the same two handlers.
	/// </summary>
	public void Initialize()
	{
		LocalizationHelper.OnLanguageChanged += OnLanguageChanged;
		SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerCountChanged.AddListener(OnControllerCountChanged);
	}

	public void Teardown()
	{
		LocalizationHelper.OnLanguageChanged -= OnLanguageChanged;
		SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerCountChanged.RemoveListener(OnControllerCountChanged);
	}

	void OnLanguageChanged(string languageName)
	{
		ReInit();
		UpdateView();
	}

	/// <summary>
	/// Each Initialize call clears its item's listeners before adding new ones, so ReInit can rerun
	/// on language or controller changes without stacking handlers. Each rerun also re-reads saved
	/// settings, and removed items are still configured.
	/// </summary>
	void ReInit()
	{
		InitializeWindowModeToggle();
		InitializeResolutionToggle();
		InitializeInputSystemTypeToggle();
		InitializeBGMSlider();
		InitializeSFXSlider();
		InitializeRumbleToggle();
		InitializeChangeLanguageButton();
		InitializeButtonBindingsButton();
		InitializeSaveAndQuitButton();
		InitializeCloseButton();
		InitializeControllerDeadZoneSlider();
		InitializeControllerAppletButton();
		InitializeChangeProfileButton();
		InitializeGameCenter();
		InitializeApplyChangesButton();
		InitializeCloseButton();
		InitializeMessagePanel();
	}

	void InitializeGameCenter()
	{
		gameCenter.SetText(LocalizationHelper.Translate("Script/APPLE_GAMECENTER"));
		gameCenter.OnMenuItemSubmit.RemoveAll(true, true);
		// When the player is not signed in, a sign-in message is shown instead of the achievements
		// UI.
		gameCenter.OnMenuItemSubmit.AddListener(() =>
		{
			if (!SingletonMonoBehaviour<GameServiceManager>.Instance.authenticated)
			{
				messages[0] = LocalizationHelper.Translate("Script/GAMECENTER_SIGNIN");
				ShowMessagePanel(messages);
			}
			else
			{
				SingletonMonoBehaviour<GameServiceManager>.Instance.ShowAchievementsUI();
			}
		});
	}

	void InitializeApplyChangesButton()
	{
		applyChanges.SetText(LocalizationHelper.Translate("Script/OPTIONS_APPLYCHANGES"));
		applyChanges.OnMenuItemSubmit.RemoveAll(true, true);
		applyChanges.OnMenuItemSubmit.AddListener(ApplyChanges);
	}

	void InitializeButtonBindingsButton()
	{
		buttonBindings.SetText(LocalizationHelper.Translate("Script/OPTIONS_BUTTONBINDINGS"));
		buttonBindings.OnMenuItemSubmit.RemoveAll(true, true);
		buttonBindings.OnMenuItemSubmit.AddListener(ShowButtonBindings);
	}

	void InitializeInputSystemTypeToggle()
	{
		string[] inputSystemTypeValues = new string[]
		{ 
			LocalizationHelper.Translate("Script/INPUTTYPE_TOUCH"),
		 	LocalizationHelper.Translate("Script/INPUTTYPE_CONTROLLER")
		};

		inputSystemTypeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_INPUTTYPE"));
		inputSystemTypeToggle.SetValues(inputSystemTypeValues);
		// The toggle index is the InputSystemType value cast to int, and the listener's fallback
		// selects index 0 for Touch. This relies on the values array listing Touch first.
		inputSystemTypeToggle.SetSelectionIndex((int)Contexts.sharedInstance.input.inputSystemType.value);
		inputSystemTypeToggle.OnMenuItemToggle.RemoveAll(true, true);
		// The received index is ignored, and the type flips from the current state. Console always
		// becomes Touch, but Touch becomes Console only when at least one controller is connected.
		// With no controller the warning is shown, and its callback puts the toggle back on index
		// 0.
		inputSystemTypeToggle.OnMenuItemToggle.AddListener((int index) =>
		{
			InputSystemType type = Contexts.sharedInstance.input.inputSystemType.value;
			bool isControllerConnected = SingletonMonoBehaviour<ControllerManager>.Instance.GetControllerCount() > 0;

			if ((type == InputSystemType.Touch && isControllerConnected) || type == InputSystemType.Console)
			{
				type = (type == InputSystemType.Console) ? InputSystemType.Touch : InputSystemType.Console;
				Contexts.sharedInstance.input.ReplaceInputSystemType(type);
				inputSystemTypeToggle.SetSelectionIndex((int)type);
				UpdateView();
			}
			else
			{
				SingletonMonoBehaviour<ControllerManager>.Instance.ShowControllerWarning(LocalizationHelper.Translate("Script/CONTROLLER_PREPARECONTROLLER_APPLE"), () =>
				{
					inputSystemTypeToggle.SetSelectionIndex(0);
					inputSystemTypeToggle.UpdateView();
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
				});
			}
		});
	}

	protected override void OnShow()
	{
		Debug.Log("GameOptionsViewController Enable");
		Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
		selectionIndex = 0;
		UpdateView();
		willHandleInput = true;
	}

	protected override void OnHide()
	{
		Debug.Log("GameOptionsViewController Disable");
		Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
		willHandleInput = false;
	}

	void InitializeWindowModeToggle()
	{
		windowModeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_LABEL"));

		string[] windowModeValues = new string[]
		{ 
			LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_FULLSCREEN"), 
			LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_WINDOWED") 
		};

		windowModeToggle.SetValues(windowModeValues);
		// Index 0 is full screen and index 1 is windowed.
		windowModeToggle.SetSelectionIndex(Contexts.sharedInstance.framework.savedSettings.value.isFullScreen ? 0 : 1);
		windowModeToggle.OnMenuItemToggle.RemoveAll(true, true);
		// This only writes the flag into saved settings; ApplyChanges is what calls ApplySettings.
		windowModeToggle.OnMenuItemToggle.AddListener((int index) =>
		{
			bool isFullScreen = index == 0;
			Contexts.sharedInstance.framework.savedSettings.value.isFullScreen = isFullScreen;
		});
	}

	void InitializeResolutionToggle()
	{
		SavedSettings savedSettings = Contexts.sharedInstance.framework.savedSettings.value;

		resolutionToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_RESOLUTION"));

		var resolutions = Screen.resolutions;
		string[] resolutionValues = new string[resolutions.Length];

		for (int i = 0; i < resolutions.Length; i++)
		{
			var resolution = resolutions[i];
			// Each entry is formatted as "WxH", the same form used for the lookup and for parsing
			// below.
			resolutionValues[i] = string.Format("{0}x{1}", resolution.width, resolution.height);
		}

		// Sizes that Screen.resolutions lists more than once, such as at different refresh rates,
		// collapse into one entry. The listener indexes into this deduplicated array.
		resolutionValues = resolutionValues.Distinct().ToArray();
		resolutionToggle.IgnoreRTL = true;
		resolutionToggle.SetValues(resolutionValues);
		// When the saved size is not listed, IndexOf returns -1 and Max turns that into 0, so the
		// first entry is selected.
		int selectionValue = Mathf.Max(0, System.Array.IndexOf(resolutionValues, string.Format("{0}x{1}", savedSettings.resolutionWidth, savedSettings.resolutionHeight)));
		resolutionToggle.SetSelectionIndex(selectionValue);
		resolutionToggle.OnMenuItemToggle.RemoveAll(true, true);
		resolutionToggle.OnMenuItemToggle.AddListener((int index) =>
		{
			// Splits "1920x1080" into 1920 and 1080 and stores them as the saved width and height.
			var resolutionComponents = resolutionValues[index].Split('x');
			savedSettings.resolutionWidth = int.Parse(resolutionComponents[0]);
			savedSettings.resolutionHeight = int.Parse(resolutionComponents[1]);
		});
	}

	void InitializeBGMSlider()
	{
		bgmVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_BGMVOLUME"));
		bgmVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.bgmVolume);
		bgmVolumeSlider.OnValueChanged.RemoveAll(true, true);
		// The normalized value is saved and pushed to audio at once, so the change is heard while
		// dragging.
		bgmVolumeSlider.OnValueChanged.AddListener((float value) =>
		{
			Contexts.sharedInstance.framework.savedSettings.value.bgmVolume = value;
			Contexts.sharedInstance.audio.ReplaceBGMVolume(value);
		});
	}

	void InitializeSFXSlider()
	{
		sfxVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_SFXVOLUME"));
		sfxVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.sfxVolume);
		sfxVolumeSlider.OnValueChanged.RemoveAll(true, true);
		sfxVolumeSlider.OnValueChanged.AddListener((value) =>
		{
			Contexts.sharedInstance.framework.savedSettings.value.sfxVolume = value;
			Contexts.sharedInstance.audio.ReplaceSFXVolume(value);

			// The sample plays only when at least sfxSoundThrottle seconds of unscaled time have
			// passed. With a throttle of 0.2 and changes at 10.0, 10.1 and 10.25, it plays at 10.0
			// and 10.25.
			float time = Time.unscaledTime;
			if (time - lastThrot >= SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.sfxSoundThrottle)
			{
				lastThrot = time;
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.sfxVolumeSample);
			}
		});
	}

	void InitializeRumbleToggle()
	{
		rumbleToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_RUMBLE_LABEL"));

		string[] rumbleValues = new string[]{ LocalizationHelper.Translate("Script/OPTIONS_ON"), LocalizationHelper.Translate("Script/OPTIONS_OFF") };

		rumbleToggle.SetValues(rumbleValues);
		rumbleToggle.SetSelectionIndex(Contexts.sharedInstance.framework.savedSettings.value.rumble ? 0 : 1);
		rumbleToggle.OnMenuItemToggle.RemoveAll(true, true);
		rumbleToggle.OnMenuItemToggle.AddListener((int index) =>
		{
			// Index 0 is On. Turning rumble on plays a medium rumble on 0 and 1 as feedback.
			bool rumble = index == 0;
			Contexts.sharedInstance.framework.savedSettings.value.rumble = rumble;

			if (rumble)
			{
				SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(0);
				SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(1);
			}
		});
	}

	void InitializeChangeLanguageButton()
	{
		changeLanguage.SetText(LocalizationHelper.Translate("Script/OPTIONS_CHANGELANGUAGE"));
		changeLanguage.OnMenuItemSubmit.RemoveAll(true, true);
		changeLanguage.OnMenuItemSubmit.AddListener(ShowLanguageSelect);
	}

	void InitializeChangeProfileButton()
	{

	}

	void InitializeControllerDeadZoneSlider()
	{
		controllerDeadZoneSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_CONTROLLER_DEADZONE"));
		controllerDeadZoneSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.controllerDeadZone);
		controllerDeadZoneSlider.OnValueChanged.RemoveAll(true, true);
		// Saves the slider value, converts it with ControllerManager.GetDeadZone, and sets that
		// dead zone on axes 0 and 1 of every joystick of every Rewired player.
		controllerDeadZoneSlider.OnValueChanged.AddListener((value) =>
		{
			Contexts.sharedInstance.framework.savedSettings.value.controllerDeadZone = value;

			for (int i = 0; i < Rewired.ReInput.players.playerCount; i++)
			{
				Rewired.Player player = Rewired.ReInput.players.GetPlayer(i);

				for (int j = 0; j < player.controllers.joystickCount; j++)
				{
					Rewired.Joystick joystick = player.controllers.Joysticks[j];
					float deadZone = ControllerManager.GetDeadZone(value);
					joystick.calibrationMap.GetAxis(0).deadZone = deadZone;
					joystick.calibrationMap.GetAxis(1).deadZone = deadZone;
				}
			}
		});
	}

	void InitializeControllerAppletButton()
	{
		controllerApplet.SetText(LocalizationHelper.Translate("Script/OPTIONS_CONTROLLERAPPLET"));
		controllerApplet.OnMenuItemSubmit.RemoveAll(true, true);
		controllerApplet.OnMenuItemSubmit.AddListener(ShowControllerApplet);
	}

	void InitializeSaveAndQuitButton()
	{
		saveAndClose.SetText(LocalizationHelper.Translate("Script/OPTIONS_SAVEANDCLOSE"));
		saveAndClose.OnMenuItemSubmit.RemoveAll(true, true);
		// Save and close and the back button both end in Close.
		saveAndClose.OnMenuItemSubmit.AddListener(Close);
	}

	void InitializeCloseButton()
	{
		backButton.OnMenuItemSubmit.RemoveAll(true, true);
		backButton.OnMenuItemSubmit.AddListener(Close);
	}

	void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
	{
		// This ignores input while the menu is hidden, closing, or covered by a sub-view.
		if (!willHandleInput) return;

		// The selected item can consume an action first, such as a toggle or slider change. Only
		// unconsumed actions navigate, and in touch mode the -1 index skips this step.
		if (selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerID, action)) return;

		switch (action)
		{
			case UIInputActions.Up:
				// Up wraps from the first item to the last. Down wraps by modulo, so with 7 items
				// index 6 goes to 0.
				selectionIndex = selectionIndex == 0 ? menuItems.Count - 1 : selectionIndex - 1;
				UpdateView();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				break;
			case UIInputActions.Down:
				selectionIndex = (selectionIndex + 1) % menuItems.Count;
				UpdateView();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				break;
			case UIInputActions.Cancel:
				Close();
				break;
		}
	}

	void Close()
	{
		// Input is switched off before saving so that nothing reaches the menu while it closes.
		willHandleInput = false;
		Contexts.sharedInstance.framework.savedSettings.value.Save();
		OnClose.Dispatch();
	}

	void ApplyChanges()
	{
		// Applies the saved display settings, then saves them.
		Contexts.sharedInstance.framework.savedSettings.value.ApplySettings();
		Contexts.sharedInstance.framework.savedSettings.value.Save(true);
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
	}

	public void UpdateView()
	{
		// In touch mode the index becomes -1 and nothing is highlighted. Otherwise it is clamped
		// into the list, for example after the list has shrunk.
		selectionIndex = inputContext.inputSystemType.value == InputSystemType.Touch ? -1 : Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);

		for (int i = 0; i < menuItems.Count; i++)
		{
			menuItems[i].SetSelected(i == selectionIndex);
			menuItems[i].UpdateView();
		}

		backButton.UpdateView();
	}

	void ShowLanguageSelect()
	{
		// This guard stops a second open while a sub-view is already showing.
		if (!willHandleInput)
		{
			return;
		}

		willHandleInput = false;

		// Fades out over 0.25s and disables the canvas only once the fade completes.
		canvasGroup.DOFade(0, 0.25f).OnComplete(() =>
		{
			canvas.enabled = false;
		});

		languageSelect.OnClose.RemoveAll(true, true);
		// On close, the language view hides, this canvas returns and fades in, and input resumes
		// at once.
		languageSelect.OnClose.AddListener(() =>
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			languageSelect.Hide(null, true, true);
			canvas.enabled = true;
			canvasGroup.DOFade(1, 0.25f);
			willHandleInput = true;
			UpdateView();
		});

		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
		languageSelect.Show(null, true);
	}

	void ShowButtonBindings()
	{
		if (!willHandleInput)
		{
			return;
		}

		willHandleInput = false;

		canvasGroup.DOFade(0, 0.25f).OnComplete(() =>
		{
			canvas.enabled = false;
		});

		buttonBindingsController.OnClose.RemoveAll(true, true);
		// Unlike language select, input resumes only when the bindings view's Hide callback runs.
		buttonBindingsController.OnClose.AddListener(() =>
		{
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			buttonBindingsController.Hide(() => { willHandleInput = true; });
			canvas.enabled = true;
			canvasGroup.DOFade(1, 0.25f);
			UpdateView();
		});

		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
		buttonBindingsController.ShowInTitle();
	}

	void ShowControllerApplet()
	{
		if (Contexts.sharedInstance.config.platform.value == Platform.Switch)
		{
			SingletonMonoBehaviour<ControllerSupportApplet>.Instance.ShowApplet(ControllerSupportApplet.ControllerSupportType.NONE, null);
		}
	}

	/// <summary>
	/// Rebuilds every item and redraws the menu when the number of controllers changes.
	/// </summary>
	void OnControllerCountChanged(int count)
	{
		ReInit();
		UpdateView();
	}

	void InitializeMessagePanel()
	{
		messagePanel.Initialize();
		messagePanel.OnHidePanel.RemoveAll(true, true);
		// The hide callback runs at once, so the panel hides without extra handling here.
		messagePanel.OnHidePanel.AddListener((panel, hidePanelCallback) =>
		{
			hidePanelCallback();
		});

		// The panel starts hidden; ShowMessagePanel turns the canvas back on.
		messagePanel.baseCanvas.enabled = false;
	}

	void ShowMessagePanel(string[] messages)
	{
		messagePanel.baseCanvas.enabled = true;
		// Starts from alpha 0 and fades in on unscaled time via SetUpdate(true), so the fade also
		// runs when time is paused.
		messagePanel.baseCanvasGroup.alpha = 0;
		messagePanel.baseCanvasGroup.DOFade(1, 0.25f).SetUpdate(true);
		messagePanel.SetData(messages);
		messagePanel.AddPanelCloseCallback(() => HideMessagePanel());
		messagePanel.Show();
	}

	void HideMessagePanel()
	{
		// Fades out and disables the panel canvas after the fade finishes.
		messagePanel.baseCanvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			messagePanel.baseCanvas.enabled = false;
		});
	}

}

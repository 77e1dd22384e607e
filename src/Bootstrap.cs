/*
 * Persistent root object that starts the game. Awake loads platform, graphics, input and camera
 * config into the shared contexts, wires services into the framework systems, and creates the game
 * and achievement systems. Start issues the first scene command. Each frame, Update runs the
 * registered updateables, then the framework systems, then the game and achievement systems. Other
 * code drives the game systems through the static StartGameSystems and StopGameSystems. Exceptions
 * logged at runtime are written to per-session folders under Crashes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Gardaro.Framework.FileSystem;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityStandardAssets.ImageEffects;
using CatQuest;

public class Bootstrap : MonoBehaviour {

	/// <summary>
	/// When true, Start changes to firstScene with the given transition; otherwise it issues a
	/// Bootstrap command for assumeScene.
	/// </summary>
	public bool bootstrapMode = false;

	public SceneData firstScene;
	public CameraTransitionData transition;

	public SceneData assumeScene;

	// Config
	public bool forceConfig = false;
	public Platform forcePlatform;
	public GraphicsSettingsPreset graphicsSettings;
	public string defaultLanguage;
	public Features features;

	// Input
	public bool forceInputSystemConfig = false;
	public InputSystemType forceInputSystemType;

	// Camera Config
	public bool forceCamera = false;
	public CameraPreset cameraSettings;

	public GameConfigData config;

	// Services
	public UnitySceneManagementService sceneManagementService;
	public PC2DCameraService cameraService;
	public ParticleSystemService particleSystemService;
	public GameObject guiBasePrefab;
	public WorldUIViewController worldUIViewController;

	[SerializeField]
	GameObject rewiredInputManagerPrefab;
	public TouchKitBridge touchKitBridge;

	/// <summary>
	/// Shared across instances; Update calls DoUpdate on each entry in insertion order.
	/// </summary>
	public static List<IUpdateable> updateables = new List<IUpdateable>();
	/// <summary>
	/// Objects registered here are destroyed and the list is cleared when StopGameSystems runs.
	/// </summary>
	public static List<UnityEngine.Object> teardownObjects = new List<UnityEngine.Object>();

	Contexts contexts;
	ConfigContext configContext;
	InputContext inputContext;
	FrameworkSystems frameworkSystems;
	/// <summary>
	/// Static so the static Start/Stop/AreGameSystemsStarted helpers can reach it.
	/// </summary>
	public static GameSystems gameSystems;

	public static AchievementSystem achievementSystem;

	public static bool IsQuitting { get; private set; }

	void Awake() {
		UnityEngine.Application.quitting += () => {
			IsQuitting = true;
		};

		// Registered before DoAwake, so exceptions logged during setup also reach the crash
		// handler.
		InitializeExceptionHandler();
		DoAwake();
	}

	void DoAwake() {
		Debug.Log("[Gardaro] Bootstrap::Awake");

		Debug.LogFormat("QualitySettings.maxQueuedFrames={0} before", QualitySettings.maxQueuedFrames);
		// Limits the number of frames the CPU may queue ahead of the GPU to 2.
		QualitySettings.maxQueuedFrames = 2;
		Debug.LogFormat("QualitySettings.maxQueuedFrames={0} after", QualitySettings.maxQueuedFrames);

		// Make bootstrap persistent
		DontDestroyOnLoad(gameObject);

		contexts = Contexts.sharedInstance;
		configContext = contexts.config;
		inputContext = contexts.input;

		// The cast keeps only the low 32 bits of the tick count as the seed.
		UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);

		// Must run before the graphics settings are read below, because it fills
		// configContext.graphicsSettings and the camera preset.
		LoadConfig();

		Services services = new Services() {
			scene = sceneManagementService,
			camera = cameraService,
			particleSystems = particleSystemService,
			time = new UnityTimeService(),
			gameObject = GetComponentInChildren<IGameObjectPoolService>()
		};

		contexts.input.SetTouchKitBridge(touchKitBridge);
		GraphicsSettingsPreset gs = configContext.graphicsSettings.value;
		QualitySettings.vSyncCount = gs.vSyncCount;
		Application.targetFrameRate = (int)gs.fps;

		// The overlay effect is enabled only when the preset's screenOverlay equals 1.
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.GetComponent<ScreenOverlay>().enabled = configContext.graphicsSettings.value.screenOverlay == 1;

		GameObject guiBase = Instantiate(guiBasePrefab, transform, false);
		contexts.gUI.SetGUIBase(guiBase.GetComponent<GUIBase>());
		contexts.gUI.SetWorldUIViewController(worldUIViewController);

		// Framework systems are initialized before ApplySystemSettings, which reads savedSettings
		// from the framework context.
		frameworkSystems = new FrameworkSystems(contexts, services);
		frameworkSystems.Initialize();

		ApplySystemSettings();

		gameSystems = new GameSystems(contexts);

		achievementSystem = new AchievementSystem();

		SavedGameHelper.FetchLocalSavedGames();

		// Cloud saved games are fetched once authentication finishes, whether or not it succeeded.
		GameServiceManager.Instance.InitialAuthenticate((bool success) => {
			CloudServiceManager.Instance.FetchSavedGames();
		});

		Platform platform = configContext.platform.value;
		if (platform == Platform.Switch || platform == Platform.PS4 || platform == Platform.XboxOne || platform == Platform.tvOS) {
			// An eventMask of 0 stops these cameras from sending pointer events to any layer on
			// console and tvOS platforms.
			ProCamera2D.Instance.GameCamera.eventMask = 0;
			contexts.gUI.gUIBase.value.UICamera.eventMask = 0;
		}

		// For some reason scene type has not been set after creating framework context so we manually setting it.
		// Seems the executin order different each platform because the names of the scene is Title on standalone,
		// but Bootstrap on Android
		Contexts.sharedInstance.framework.ReplaceSceneType(ScriptingUtils.GetSceneTypeFromName(SceneManager.GetActiveScene().name));

		if (platform == Platform.iOS || platform == Platform.Android) {
			// Keeps the screen from dimming on mobile while the game runs.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}

	void Start() {
		sceneManagementService.Initialize(bootstrapMode);
		if (bootstrapMode) {
			Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, firstScene, transition);
		}
		else {
			Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Bootstrap, assumeScene, null);
		}
	}

	void FixedUpdate() {
		gameSystems.FixedUpdate();
	}

	void Update() {
		// Iterates the static list directly, so subscribers are called in registration order.
		foreach (var updateable in updateables) {
			updateable.DoUpdate();
		}

		// Execute and then Cleanup run each frame before the game systems update.
		frameworkSystems.Execute();

		frameworkSystems.Cleanup();

		gameSystems.Update();

		achievementSystem.Update();

		// Debug keys work only in debug builds and only after StartGameSystems has enabled the
		// game systems.
		if (AreGameSystemsStarted() && Debug.isDebugBuild) {
			if (Input.GetKeyDown(KeyCode.F1))
				Cheat_LevelUp(1);

			if (Input.GetKeyDown(KeyCode.F2))
				Cheat_LevelUp(10);

			if (Input.GetKeyDown(KeyCode.F3))
				Cheat_LevelUp(100);

			if (Input.GetKeyDown(KeyCode.F4))
				Cheat_CompleteCurrentQuest();

			if (Input.GetKeyDown(KeyCode.F5))
				Cheat_KillPlayers();

			if (Input.GetKeyDown(KeyCode.F6))
				Cheat_UnlockKeys();

			if (Input.GetKeyDown(KeyCode.F7))
				Cheat_AddAllSpellsAndEquipment();

			if (Input.GetKeyDown(KeyCode.F8)) {
				// F8 toggles: with no royal arts flags set it unlocks the four arts; with any set
				// it clears them all.
				if (Contexts.sharedInstance.gameState.royalArtsFlags.value == RoyalArtsFlags.None)
					Cheat_UnlockRoyalArts();
				else
					Cheat_LockRoyalArts();
			}

			if (Input.GetKeyDown(KeyCode.F10))
				Cheat_GetGold();

			if (Input.GetKeyDown(KeyCode.F11))
				Test_ResetAchievements();
		}
	}

	void Cheat_GetGold() {
		int currentGold = Contexts.sharedInstance.gameState.gold.value;
		Contexts.sharedInstance.gameState.ReplaceGold(currentGold + 1000);
	}

	void Cheat_UnlockRoyalArts() {
		var gs = Contexts.sharedInstance.gameState;
		var flags = Utils.SetRoyalArtsFlag(gs.royalArtsFlags.value, RoyalArtsFlags.FourArts);
		gs.ReplaceRoyalArtsFlags(flags);
	}

	void Cheat_LockRoyalArts() {
		Contexts.sharedInstance.gameState.ReplaceRoyalArtsFlags(RoyalArtsFlags.None);
	}

	void Cheat_UnlockKeys() {
		foreach (var key in KeyDatabase.Instance.entries) {
			Contexts.sharedInstance.gameState.CreateAddKeyCommand(key);
		}
	}

	void Cheat_KillPlayers() {
		// Assumes both player ids 0 and 1 have entities; each takes damage equal to its maximum
		// health.
		var player0 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
		Contexts.sharedInstance.combat.CreateDamage(player0, Utils.GetMaxHealth(player0), DamageType.Neutral, ElementalType.Physical);
		Contexts.sharedInstance.combat.CreateDamage(player1, Utils.GetMaxHealth(player1), DamageType.Neutral, ElementalType.Physical);
	}

	void Cheat_CompleteCurrentQuest() {
		var currentQuest = Contexts.sharedInstance.gameState.currentQuest.questID;
		// Does nothing when no quest is current.
		if (currentQuest != null) {
			Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.questCompleteChime);
			// Triggers stay off until the quest-complete panel runs its callback, which turns them
			// back on.
			ScriptingUtils.TriggersOff();
			Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestComplete(
				currentQuest.GetGoldReward(),
				currentQuest.GetExpReward(),
				new System.Action(() => {
					ScriptingUtils.TriggersOn();
				}));
			Contexts.sharedInstance.quest.CompleteQuest(currentQuest);
		}
	}

	void OnApplicationQuit() {
		(Contexts.sharedInstance.framework.gameObjectPoolService.value as UnityGameObjectPoolService).LogStats();
		frameworkSystems.TearDown();
	}

	/// <summary>
	/// Called from outside once a game session begins; AreGameSystemsStarted reports true after
	/// this.
	/// </summary>
	public static void StartGameSystems() {
		Debug.Log("[GA_DEBUG]:Bootstrap::StartGameSystems");
		gameSystems.Initialize();
		achievementSystem.Initialize();
	}

	public static void InitializeAfterLoad() {
		Debug.Log("[GA_DEBUG]:Bootstrap::InitializeAfterLoad");
		var conf = Contexts.sharedInstance.config.gameConfig.value;
		var gs = Contexts.sharedInstance.gameState;
		if (gs.isMewGame) {
			// Only a mew game changes the time scale: the configured scale with the FastFurwards
			// flag, otherwise 1.
			Time.timeScale = gs.mewGameFlags.value.HasFlag(MewGameFlags.FastFurwards) ? conf.mewGameSettings.timeScale : 1f;
		}
	}

	public static bool AreGameSystemsStarted() {
		return gameSystems.enabled;
	}

	public static void StopGameSystems() {
		// Registered objects are destroyed before the game and achievement systems are torn down.
		TearDownGameObjects();
		Debug.Log("[GA_DEBUG]:Bootstrap::StopGameSystems");
		gameSystems.TearDown();
		achievementSystem.TearDown();
	}

	void LoadConfig() {
		// Forced config takes features, platform and graphics from the inspector; otherwise all
		// features are on and platform and graphics are detected.
		if (forceConfig) {
			contexts.framework.SetFeatures(features);
			configContext.SetGameConfig(config);
			configContext.SetPlatform(forcePlatform);
			configContext.SetGraphicsSettings(graphicsSettings);
		}
		else {
			contexts.framework.SetFeatures(Features.All);
			configContext.SetGameConfig(config);
			configContext.SetPlatform(ScriptingUtils.GetPlatform());
			// GetGraphicsSettings reads the platform from the config context, so SetPlatform must
			// come first.
			configContext.SetGraphicsSettings(GetGraphicsSettings());
		}

		if (forceInputSystemConfig) {
			inputContext.SetInputSystemType(forceInputSystemType);
		}
		else {
			Platform platform = configContext.platform.value;
			bool mobile = platform == Platform.iOS || platform == Platform.Android;
			// iOS and Android use touch input; every other platform uses console input.
			inputContext.SetInputSystemType(mobile ? InputSystemType.Touch : InputSystemType.Console);
		}

		if (forceCamera) {
			configContext.SetCameraPreset(cameraSettings);
		}
		else {
			// http://unionassets.com/blog/unity-resolution-and-screen-size-691?utm_source=unityassetstore.en&utm_medium=Content%20Marketing&utm_campaign=Tutorial119&utm_content=text1_blog_sm#
			float diag = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
			// Converts the pixel diagonal to inches. Example: 1920x1080 at 400 dpi gives a
			// diagonal of about 2202.9 pixels, 5.507 inches, rounded to 5.5.
			float inches = diag / Screen.dpi;
			// Rounds to one decimal place so the 7.9 comparison below is stable.
			inches = Mathf.Round(inches * 10.0f) / 10.0f;
			bool mobile = configContext.platform.value == Platform.iOS || configContext.platform.value == Platform.Android;
			// True for mobile screens under 7.9 inches; a dpi of 0 makes inches infinite, so such
			// devices count as large.
			bool mobile5x = mobile && !Mathf.Approximately(inches, 7.9f) && !(inches > 7.9f);

			CameraPreset camPreset = null;
			if (mobile) {
				// Wide mobile screens (aspect 2.1 or more) take the iPhoneX preset before size is
				// considered; the 5.5-inch example then gets SmallMobileDevice only if its aspect
				// is below 2.1.
				if (Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.aspect >= 2.1f) {
					camPreset = configContext.gameConfig.value.cameraPresets.iPhoneX;
				}
				else if (mobile5x) {
					camPreset = configContext.gameConfig.value.cameraPresets.SmallMobileDevice;
				}
				else {
					camPreset = configContext.gameConfig.value.cameraPresets.LargeMobileDevice;
				}
			}
			else {
				// Non-mobile screens with aspect 2.3 or more use UltraWide; narrower ones use
				// Console.
				if (Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.aspect >= 2.3f)
					camPreset = configContext.gameConfig.value.cameraPresets.UltraWide;
				else
					camPreset = configContext.gameConfig.value.cameraPresets.Console;
			}
			configContext.SetCameraPreset(camPreset);

			// The device and game info dumps are logged only when the camera preset is
			// auto-selected.
			DumpDeviceInfo();
			DumpGameInfo();
		}

		Debug.LogFormat(
			"Bootstrap::LoadConfig\nPlatform {0}\nGraphics {1}\nCameraPreset {2}\nInputSystemType {3}",
			configContext.platform.value,
			configContext.graphicsSettings.value.name,
			configContext.cameraPreset.value.name,
			inputContext.inputSystemType.value
		);
	}

	void ApplySystemSettings() {
		SavedSettings ss = contexts.framework.savedSettings.value;
		contexts.audio.ReplaceBGMVolume(ss.bgmVolume);
		contexts.audio.ReplaceSFXVolume(ss.sfxVolume);

		if (forceConfig) {
			// The default language is applied only under forced config.
			LocalizationHelper.SetLanguage(defaultLanguage);
		}
	}

	List<string> GetAvailableLanguages() {
		return I2.Loc.LocalizationManager.GetAllLanguages(true);
	}

	GraphicsSettingsPreset GetGraphicsSettings() {
		Platform platform = Contexts.sharedInstance.config.platform.value;
		// iOS and Android share the mobile preset; tvOS and Switch have their own, and every other
		// platform uses console.
		if (platform == Platform.iOS || platform == Platform.Android)
			return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.mobile;
		else if (platform == Platform.tvOS)
			return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.tvOS;
		else if (platform == Platform.Switch)
			return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.Switch;
		else
			return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.console;
	}

    void Cheat_LevelUp(int level) {
		int addedExp = 0;
		for (int i = 0; i < level; ++i) {
			// Sums the experience for each of the next levels plus 1 per level. For example, if
			// the next two levels need 100 and 150, level 2 gives 101 + 151 = 252.
			addedExp += Formula.GetExpToNextLevel(Contexts.sharedInstance.gameState.level.value + i) + 1;
		}

		// The total replaces the experience value rather than being added to it.
		Contexts.sharedInstance.gameState.ReplaceExperience(addedExp);
	}

	void Cheat_AddAllSpellsAndEquipment() {
		foreach (var equip in EquipmentDatabase.Instance.entries) {
			// Queues one add command per equipment entry with a count of 1.
			Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(equip, 1);
		}
		foreach (var spell in SpellDatabase.Instance.entries) {
			// Only spells marked as player spells are added.
			if (spell.isPlayerSpell) {
				Contexts.sharedInstance.gameState.CreateAddSpellCommand(spell, 1);
			}
		}
	}

	void Test_SwapInputSystem() {
		// Flips between Console and Touch input.
		InputSystemType type = (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console) ? InputSystemType.Touch : InputSystemType.Console;
		Contexts.sharedInstance.input.ReplaceInputSystemType(type);
	}

	void Test_ZoomOut() {
		(Contexts.sharedInstance.framework.cameraService.value as PC2DCameraService).Test_ZoomOut();
	}

	void Test_Crash() {
        ((object)null).GetHashCode();
	}

    void Test_ResetAchievements()
    {
        GalaxyManager.Instance.StatsAndAchievements.ResetStatsAndAchievements();
    }

	void InitializeExceptionHandler() {
		Application.logMessageReceived += Application_LogMessageReceived;
	}

	void Application_LogMessageReceived(string condition, string stackTrace, LogType type) {
		// Only exceptions are written; other log types are ignored.
		if (type == LogType.Exception) {
			IFileSystem fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
			// The session folder is named Crashes plus the local time to the second.
			string sessionName = System.IO.Path.Combine("Crashes", System.DateTime.Now.ToString("yyyy-MM-dd_HHmmss"));
			string sessionPath = sessionName;
			// If error.log already exists in that folder, tries name_1, name_2 and so on until a
			// free folder is found.
			for (int n = 1; System.IO.File.Exists(fileSystem.GetFilePath(System.IO.Path.Combine(sessionPath, "error.log"))); ++n) {
				sessionPath = sessionName + "_" + n;
			}
			string errorPath = System.IO.Path.Combine(sessionPath, "error.log");
			// The log message and stack trace are separated by a newline.
			string errorContent = string.Format("{0}\n{1}", condition, stackTrace);
			fileSystem.Write(errorPath, System.Text.Encoding.UTF8.GetBytes(errorContent));
			// Copies Unity's console log file next to error.log as output_log.txt.
			string logFilePath = UnityEngine.Application.consoleLogPath;
			string logDestPath = fileSystem.GetFilePath(System.IO.Path.Combine(sessionPath, "output_log.txt"));
			// File.Copy throws if the target already exists, so exceptions in the same second get
			// a numbered folder of their own.
			System.IO.File.Copy(logFilePath, logDestPath);
		}
	}

	public static void SubscribeUpdate(IUpdateable updateable) {
		// Duplicates are not checked, so registering twice calls DoUpdate twice per frame.
		updateables.Add(updateable);
	}

	public static void UnsubscribeUpdate(IUpdateable updateable) {
		// Removes one occurrence of the updateable.
		updateables.Remove(updateable);
	}

	public static void RegisterObjectForTearDown(UnityEngine.Object obj) {
		teardownObjects.Add(obj);
	}

	static void TearDownGameObjects() {
		foreach (var obj in teardownObjects) {
			Destroy(obj);
		}
		teardownObjects.Clear();
	}

	void DumpDeviceInfo() {
		string deviceInfo = string.Empty;
		string deviceModel = SystemInfo.deviceModel;
		// Repeats the inch calculation from LoadConfig for the log output.
		float diag = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
		float inches = diag / Screen.dpi;
		inches = Mathf.Round(inches * 10.0f) / 10.0f;
		deviceInfo = "[Gardaro] ==DumpDeviceInfo==\n"
			+ "Device Model: "+ deviceModel +"\n"
			+ "Device Size inches: "+ inches.ToString() +"\n"
			+ "Screen.width: "+ Screen.width.ToString() +"\n"
			+ "Screen.height: "+ Screen.height.ToString() +"\n"
			+ "Screen.dpi: "+ Screen.dpi.ToString() +"\n"
			+ "Screen.safeArea: "+ Screen.safeArea.ToString() + "\n"
			+ "Camera.aspect: " + ProCamera2D.Instance.GameCamera.aspect.ToString() + "\n"
			+ "Selected preset: " + Contexts.sharedInstance.config.cameraPreset.value.name;
		Debug.Log(deviceInfo);
	}

	void DumpGameInfo() {
		string gameInfo = string.Empty;
		gameInfo = "[Gardaro] ==GameInfo==\n"
			+ "Game Version: " + Contexts.sharedInstance.config.gameConfig.value.Version + "\n"
			+ "Build Number: " + Contexts.sharedInstance.config.gameConfig.value.BuildNumber.ToString() + "\n"
			+ "CFBundleVersion: " + Contexts.sharedInstance.config.gameConfig.value.CFBundleVersionOSX.ToString() + "\n";
		Debug.Log(gameInfo);
	}
}

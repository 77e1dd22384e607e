// The start: the boot scene's objects, as the engine's boot scene holds them (art blank).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    static partial class BootScene
    {
        /// <summary>
        /// PreBootStrap (active), the splash (inactive until PreBootStrap shows it) and Bootstrap with its
        /// services (inactive until the splash turns it on). The roots are built inactive and woken at the
        /// end, as the engine wakes a scene once all of it is read.
        /// </summary>
        public static void Load()
        {
            var transition = Asset<CameraTransitionData>("Fade");
            transition.color = Color.black;
            transition.duration = 0.5f;

            GameObject bootstrapObject = Root("Bootstrap");
            GameObject splashObject = Root("SplashScene");
            GameObject preBootStrapObject = Root("PreBootStrap");

            var splash = Add<SplashScene>(splashObject);
            Set(splash, "bootstrapGameObject", bootstrapObject);
            Set(splash, "sceneData", Scene("Prologue"));
            Set(splash, "transitionData", transition);
            Set(splash, "languageSelectSceneData", Scene("LanguageSelect"));
            Set(splash, "splashImage", Add<Image>(UIChild(splashObject, "SplashImage")));

            var preBootStrap = Add<PreBootStrap>(preBootStrapObject);
            preBootStrap.bootStrap = bootstrapObject;
            preBootStrap.splashScene = splashObject;

            // The touch bridge sits on Bootstrap's own object, before it, so that it is awake when
            // Bootstrap's Awake initializes the input systems (which tear it down on desktop).
            TouchKitBridge touchKitBridge = TouchInput(bootstrapObject);
            var bootstrap = Add<Bootstrap>(bootstrapObject);
            // Not bootstrap mode: the open boot scene is adopted and the splash changes to the first scene.
            bootstrap.bootstrapMode = false;
            bootstrap.firstScene = Scene("Prologue");
            bootstrap.transition = transition;
            bootstrap.config = Config(transition);
            bootstrap.sceneManagementService = Add<UnitySceneManagementService>(Child(bootstrapObject, "SceneManagementService"));
            bootstrap.cameraService = CameraService(bootstrapObject);
            var particles = Add<ParticleSystemService>(Child(bootstrapObject, "ParticleSystemService"));
            particles.transform = particles.gameObject.transform;
            particles.followTransform = ProCamera2DOf(bootstrapObject).transform;
            // A blank particle system for each key that the scenes' presets name.
            particles.particleSystemData = SceneDatabase.Instance.entries.SelectMany(s => s.particleSystemPreset.keys).Distinct()
                .Select(key => new ParticleSystemService.KeyValuePair { key = key, value = Add<ParticleSystem>(Child(particles.gameObject, key.name)) }).ToArray();
            bootstrap.particleSystemService = particles;
            Add<UnityGameObjectPoolService>(Child(bootstrapObject, "GameObjectPoolService")).poolDatas = PoolList(bootstrap.config);
            bootstrap.guiBasePrefab = GUIBasePrefab();
            GameObject worldUI = Child(bootstrapObject, "WorldUI");
            bootstrap.worldUIViewController = Add<WorldUIViewController>(worldUI);
            var healthBarCanvas = Add<Canvas>(UIChild(worldUI, "HealthBarCanvas"));
            healthBarCanvas.worldCamera = ProCamera2DOf(bootstrapObject).GameCamera;
            Set(bootstrap.worldUIViewController, "healthBarCanvas", healthBarCanvas);
            Fill(bootstrap.worldUIViewController, 6);
            Set(bootstrap, "rewiredInputManagerPrefab", Resources.Load("Rewired Input Manager"));
            bootstrap.touchKitBridge = touchKitBridge;

            preBootStrapObject.SetActive(true);
        }

        static GameConfigData Config(CameraTransitionData transition)
        {
            // The config's numbers and presets are data (Resources/GameConfig.json); the scene's references are set here.
            GameConfigData config = AsRead(Resources.Load<GameConfigData>("GameConfig"));
            config.cameraTransitions.dungeon = transition;
            config.cameraTransitions.deathOfBossFadeIn = transition;
            config.cameraTransitions.deathOfBossFadeOut = transition;
            config.cameraTransitions.returnToTitle = transition;
            config.scenes.mainOverworld = Scene("MainOverworld");
            config.scenes.title = Scene("Title");
            config.scenes.intro = Scene("Intro");
            config.scenes.restartMewGame = Scene("RestartMewGame");
            config.spellDataReferences.flamepurr = Spell("Flamepurr");
            config.spellDataReferences.freezepaw = Spell("Freezepaw");
            config.spellDataReferences.darkSmash = Spell("DarkSmash");
            config.royalArtsSettings.rollAttack = Spell("RollAttack");
            config.royalArtsSettings.royalSmash = Spell("RoyalSmash");
            config.keys.goldenKey = Key("Key_Golden");
            GameObject behaviorTreeController = GameObject.CreatePrefab("BehaviorTreeController");
            Set(Add<BehaviorTreeController>(behaviorTreeController), "bt", behaviorTreeController.AddComponent<BehaviorTree>());
            config.behaviorTreeControllerPrefab = behaviorTreeController;
            config.playerBehaviour = Tree("PlayerBehaviour", PlayerTree());
            config.companionBehaviour = Tree("CompanionBehaviour", CompanionTree());
            config.monsterBehaviour = Tree("MonsterBehaviour", MonsterTree());
            config.npcMoverBehaviour = Tree("NPCMoverBehaviour", NPCMoverTree());
            ConfigAssets(config);
            return config;
        }

        /// <summary>The camera service, the game camera with ProCamera2D, its shake and overlay, and the transition canvas.</summary>
        static PC2DCameraService CameraService(GameObject parent)
        {
            GameObject serviceObject = Child(parent, "CameraService");
            var service = Add<PC2DCameraService>(serviceObject);
            GameObject cameraObject = Child(serviceObject, "GameCamera");
            // In front of the ground (z 0), looking at it.
            cameraObject.transform.localPosition = new Vector3(0f, 0f, -20f);
            var camera = Add<Camera>(cameraObject);
            Add<ProCamera2D>(cameraObject).GameCamera = camera;
            Add<ProCamera2DShake>(cameraObject);
            Add<ScreenOverlay>(cameraObject);
            Set(service, "cameraPanController", Add<CameraPanController>(cameraObject));
            GameObject canvas = UIChild(serviceObject, "TransitionCanvas");
            Add<Canvas>(canvas);
            service.transitionCanvas = Add<CanvasGroup>(canvas);
            service.transitionImage = Add<Image>(UIChild(canvas, "TransitionImage"));
            service.loadingIcon = Add<Image>(UIChild(canvas, "LoadingIcon"));
            service.backgroundImage = Add<Image>(UIChild(serviceObject, "Background"));
            service.foregroundImage = Add<Image>(UIChild(serviceObject, "Foreground"));
            Set(service, "waterMask", Add<Image>(UIChild(serviceObject, "WaterMask")));
            return service;
        }

        static ProCamera2D ProCamera2DOf(GameObject root) => root.GetComponentInChildren<ProCamera2D>(true);

        /// <summary>The GUI base prefab: its UI camera, canvas, anchors, panels and HUD.</summary>
        static GameObject GUIBasePrefab()
        {
            GameObject prefab = GameObject.CreatePrefab("GUIBase");
            var guiBase = Add<GUIBase>(prefab);
            var uiCamera = Add<Camera>(Child(prefab, "UICamera"));
            Set(guiBase, "camera", uiCamera);
            GameObject canvas = UIChild(prefab, "MainCanvas");
            guiBase.mainCanvas = Add<Canvas>(canvas);
            guiBase.mainCanvas.worldCamera = uiCamera;
            guiBase.questArrowAnchor = Add<CanvasGroup>(UIChild(canvas, "QuestArrowAnchor")).transform;
            guiBase.worldButtonAnchor = Add<CanvasGroup>(UIChild(canvas, "WorldButtonAnchor")).transform;
            guiBase.panelCollection = Add<MasterPanelViewController>(UIChild(canvas, "Panels"));
            guiBase.panelCollection.panelFadeTime = 0.25f;
            CoopPrompt(canvas);
            GameObject hud = UIChild(canvas, "HUD");
            var hudController = Add<HUDController>(hud);
            hudController.canvasGroup = Add<CanvasGroup>(hud);
            hudController.inventoryButton = Add<Button>(UIChild(hud, "InventoryButton"));
            Hint(hudController.inventoryButton.gameObject);
            GameObject skill = UIChild(hud, "SkillUI");
            var skillUI = Add<SkillUI>(skill);
            skillUI.canvas = Add<Canvas>(skill);
            Add<Animator>(skill);
            Set(skillUI, "overlayCanvas", Add<CanvasGroup>(UIChild(skill, "Overlay")));
            Set(skillUI, "backgroundCanvas", Add<CanvasGroup>(UIChild(skill, "Background")));
            Set(skillUI, "innerCircle", Add<Image>(UIChild(skill, "InnerCircle")));
            Set(skillUI, "timerCircle", Add<Image>(UIChild(skill, "TimerCircle")));
            // The ring's four spell orbs, in the order of the spell slots: up, right, down, left.
            foreach (string direction in new[] { "Up", "Right", "Down", "Left" }) {
                var orb = Add<SkillOrb2>(UIChild(skill, "Orb" + direction));
                Set(orb, "image", Add<Image>(orb.gameObject));
                Set(orb, "costText", Add<TextMeshProUGUI>(UIChild(orb.gameObject, "Cost")));
            }
            hudController.skillUI = skillUI;
            guiBase.hUDController = hudController;
            GameOverPanel(guiBase.panelCollection);
            // The panels, the HUD's and the GUI base's other references: blank children as the prefab holds them.
            Fill(guiBase, 6);
            // The black mask and the heroes' HUD panels draw on canvases of their own; the HUD fades the
            // second hero's panel and the companion's bar by their groups.
            guiBase.panelCollection.blackMask.gameObject.AddComponent<Canvas>();
            hudController.player1WorldPanel.gameObject.AddComponent<Canvas>();
            hudController.player2WorldPanel.gameObject.AddComponent<Canvas>();
            hudController.player2WorldPanel.gameObject.AddComponent<CanvasGroup>();
            hudController.aiHPBar.gameObject.AddComponent<CanvasGroup>();
            // The item panel's stat rows: the four equipment stats, then the spell's.
            ItemPanelViewController item = guiBase.panelCollection.item;
            Set(item, "iconTexts", new List<IconText>(Array.ConvertAll(new int[5], i => Filled<IconText>(item.gameObject, "Stat"))));
            return prefab;
        }

        /// <summary>
        /// The game-over panel and its animator: UI_GameOver and UI_GameOver_LivesLeftDeduct on layers of their
        /// own, each after a blank default state; the deduct clip's event changes the lives counter.
        /// </summary>
        static void GameOverPanel(MasterPanelViewController panels)
        {
            panels.gameOver = Add<GameOverPanelViewController>(UIChild(panels.gameObject, "gameOver"));
            var controller = new RuntimeAnimatorController();
            controller.AddState("GameOverHidden");
            controller.AddState("UI_GameOver", Clip(1f));
            controller.AddState(1, "LivesLeftHidden");
            controller.AddState(1, "UI_GameOver_LivesLeftDeduct", Clip(1f, ("AnimEvent_ChangeValueNow", 0.5f)));
            var animator = panels.gameOver.gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            Set(panels.gameOver, "animator", animator);
        }

        /// <summary>The controller prompt over the menus: its canvas, message box, submit hint and back button.</summary>
        static void CoopPrompt(GameObject canvas)
        {
            GameObject promptObject = UIChild(canvas, "ControllerPrompt");
            var prompt = Add<ControllerPrompt>(promptObject);
            Set(prompt, "canvas", Add<Canvas>(promptObject));
            Set(prompt, "canvasGroup", Add<CanvasGroup>(promptObject));
            GameObject messageBox = UIChild(promptObject, "MessageBox");
            Set(prompt, "messageBoxTransform", messageBox.transform);
            Set(prompt, "messageBoxText", Add<TextMeshProUGUI>(UIChild(messageBox, "Text")));
            Set(prompt, "submitButtonHint", Hint(messageBox));
            Set(prompt, "arrowAnimation", Add<StaticAnimation>(UIChild(messageBox, "Arrow")));
            GameObject back = UIChild(promptObject, "BackButton");
            var menuItem = Add<TextMenuItem>(back);
            Set(menuItem, "canvasGroup", Add<CanvasGroup>(back));
            Set(menuItem, "menuItemButton", Add<Button>(back));
            Set(menuItem, "menuItemText", Add<TextMeshProUGUI>(UIChild(back, "Text")));
            Set(menuItem, "mouseOverHitbox", Add<TextMeshProUGUI>(UIChild(back, "Hitbox")));
            var backButton = Add<BackButton>(back);
            Set(backButton, "menuItem", menuItem);
            Set(backButton, "controlRectTransform", back.GetComponent<RectTransform>());
            Set(backButton, "buttonHint", Hint(back));
            Set(prompt, "backButton", backButton);
        }

        /// <summary>A button hint with its keyboard and gamepad views.</summary>
        static ButtonHint Hint(GameObject parent)
        {
            GameObject hint = UIChild(parent, "ButtonHint");
            var buttonHint = Add<ButtonHint>(hint);
            GameObject pc = UIChild(hint, "PC");
            var pcHint = Add<ButtonHintPC>(pc);
            pcHint.image = Add<Image>(pc);
            pcHint.textMesh = Add<TextMeshProUGUI>(UIChild(pc, "Text"));
            Set(pcHint, "animator", Add<StaticAnimation>(pc));
            Set(buttonHint, "pcHint", pcHint);
            GameObject gamepad = UIChild(hint, "Gamepad");
            var gamepadHint = Add<ButtonHintGamepad>(gamepad);
            gamepadHint.image = Add<Image>(gamepad);
            Set(buttonHint, "gamepadHint", gamepadHint);
            return buttonHint;
        }

        static TouchKitBridge TouchInput(GameObject bridgeObject)
        {
            var bridge = Add<TouchKitBridge>(bridgeObject);
            bridge.moveTransform = Child(bridgeObject, "Move").transform;
            bridge.moveMarkerSprite = Add<SpriteRenderer>(Child(bridgeObject, "MoveMarker"));
            bridge.moveMarkerTransform = bridge.moveMarkerSprite.transform;
            bridge.targetMarkerSprite = Add<SpriteRenderer>(Child(bridgeObject, "TargetMarker"));
            bridge.targetMarkerTransform = bridge.targetMarkerSprite.transform;
            bridge.line1 = Add<LineRenderer>(Child(bridgeObject, "Line1"));
            bridge.line2 = Add<LineRenderer>(Child(bridgeObject, "Line2"));
            bridge.moveLineColor = Asset<ColorData>("MoveLine");
            bridge.blockedMoveLineColor = Asset<ColorData>("BlockedMoveLine");
            bridge.targetLineColor = Asset<ColorData>("TargetLine");
            bridge.blockedTargetLineColor = Asset<ColorData>("BlockedTargetLine");
            Set(bridge, "targetSelectSFX", Asset<SoundData>("TargetSelect"));
            // The skill ring: held half a second (the skill UI's own trigger time) within the inner radius of
            // player 1, released between the outer and max radii. Radii in pixels of the 1920-wide design
            // screen; the max is the skill UI's own, 350 tripled.
            bridge.triggerTime = 0.5f;
            bridge.innerRadius = 100f;
            bridge.outerRadius = 150f;
            bridge.maxRadius = 1050f;
            return bridge;
        }

        // --- helpers ---

        /// <summary>A scene asset of the game's own SceneDatabase (loaded from Resources).</summary>
        static SceneData Scene(string sceneName) => SceneDatabase.Instance.entries.Find(s => s.sceneName == sceneName);

        /// <summary>A spell of the game's own SpellDatabase (loaded from Resources).</summary>
        static SpellData Spell(string spellName) => SpellDatabase.Instance.entries.Find(s => s.spellName == spellName);

        /// <summary>A key of the game's own KeyDatabase (loaded from Resources).</summary>
        static KeyID Key(string keyName) => KeyDatabase.Instance.entries.Find(k => k.name == keyName);

        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static GameObject UIChild(GameObject parent, string name)
        {
            GameObject go = Child(parent, name);
            go.AddComponent<RectTransform>();
            return go;
        }

        static T Add<T>(GameObject go) where T : Component => AsRead(go.AddComponent<T>());

        static T Asset<T>(string name) where T : ScriptableObject
        {
            T asset = AsRead(ScriptableObject.CreateInstance<T>());
            asset.name = name;
            return asset;
        }

        /// <summary>A game script or asset with its fields as the engine reads them from a file: no null lists, arrays or nested data.</summary>
        internal static T AsRead<T>(T obj)
        {
            if (obj.GetType().Assembly == typeof(Bootstrap).Assembly) JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(obj), obj);
            return obj;
        }

        /// <summary>Sets a serialized field, private ones too, as the scene file does.</summary>
        internal static void Set(object target, string field, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(field, flags);
                if (f != null) {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}

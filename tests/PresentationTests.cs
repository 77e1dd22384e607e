// Tests of the presentation and services: pause, GUI panels, camera, audio, achievements and the
// platform and debug gates, through the game's own commands, panels and systems.
using System;
using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Drives presentation and platform services through their real entry points and checks what
    /// the player would see or hear. Most tests start a running world with CombatWorld.SpawnHeroes,
    /// push commands, clicks or input into the shared Contexts, step frames with Harness.Frames,
    /// then check Unity state such as Time.timeScale, canvases, camera transforms and audio
    /// sources. Contexts.sharedInstance and the Unity singletons outlive each test, so tests that
    /// change pause flags, game mode, environment, gold, build type or input state put them back in
    /// finally blocks. Platform calls are checked through the log lines they write, which LogOf
    /// captures.
    /// </summary>
    public class PresentationTests
    {
        /// <summary>
        /// These are read on every access, so they always follow whatever the shared Contexts hold
        /// at that moment.
        /// </summary>
        static GameStateContext GameState => Contexts.sharedInstance.gameState;
        static GUIBase Gui => Contexts.sharedInstance.gUI.gUIBase.value;

        /// <summary>The game's log lines written while the action runs.</summary>
        static List<string> LogOf(Action action)
        {
            var lines = new List<string>();
            // Only the message is kept; stack and type are dropped, so callers match on message
            // text alone.
            Application.LogCallback onLog = (message, stack, type) => lines.Add(message);
            Application.logMessageReceived += onLog;
            // The handler is removed in finally so that a throwing action never leaves it
            // subscribed, where it would keep collecting lines from later tests.
            try { action(); } finally { Application.logMessageReceived -= onLog; }
            return lines;
        }

        /// <summary>
        /// The expected speed after the unpause is 1 in a normal game and 1.5 under FastFurwards,
        /// which shows that the pause does not lose the chosen game speed.
        /// </summary>
        [Theory]
        [InlineData(MewGameFlags.None, 1f)]
        [InlineData(MewGameFlags.FastFurwards, 1.5f)]
        public void TimeScalePauseFreezesTimeAndUnpauseRestoresTheGameSpeed(MewGameFlags flags, float speed)
        {
            CombatWorld.SpawnHeroes();
            GameState.ReplaceMewGameFlags(flags);
            try {
                GameState.CreatePauseCommand(PauseFlags.TimeScale);
                Harness.Frames(1);
                // The check waits one frame after the command, so it sees the state after the
                // systems have handled it.
                Assert.Equal(0f, Time.timeScale);
                Assert.True(GameState.HasPauseFlag(PauseFlags.TimeScale));

                GameState.CreateUnpauseCommand();
                Harness.Frames(1);
                Assert.Equal(speed, Time.timeScale);
                Assert.Equal(PauseFlags.None, GameState.pause.flags);
            } finally {
                GameState.ReplaceMewGameFlags(MewGameFlags.None);
                GameState.CreateUnpauseCommand();
                Harness.Frames(1);
            }
        }

        /// <summary>
        /// A half pause keeps time running, takes the heroes out of combat and stops the monster tree: a
        /// biter near the hero neither moves nor hits until the unpause. In a two-player game, so that no
        /// companion fights the biter.
        /// </summary>
        [Fact]
        public void HalfPauseKeepsTimeRunningAndTakesTheHeroesOutOfCombatAndStopsTheMonsters()
        {
            GameEntity cat = CombatWorld.SpawnHeroes().p1;
            GameMode mode = GameState.gameMode.value;
            GameEntity biter = null;
            // The hero is set in combat before the pause, so the later false shows that the half
            // pause cleared it.
            cat.isInCombatMode = true;
            try {
                GameState.ReplaceGameMode(GameMode.TwoPlayer);
                cat.ReplaceHealth(Utils.GetMaxHealth(cat));
                biter = CombatWorld.SpawnMonster(cat.position.value + new Vector3(0f, 2f), CombatWorld.Biter);
                // The biter cannot be damaged, so nothing can remove it before its position and
                // attacks are checked.
                biter.ReplaceUnitFlags(Utils.SetUnitFlag(biter.unitFlags.value, UnitFlags.CannotTakeDamage));
                GameState.CreatePauseCommand(PauseFlags.Half);
                Harness.Frames(1);
                // Unlike a TimeScale pause, the clock stays at normal speed here.
                Assert.Equal(1f, Time.timeScale);
                Assert.False(cat.isInCombatMode);
                Vector3 at = biter.position.value;
                // 120 frames give a running monster tree time to move or strike; an unchanged
                // position and full hero health show that it was stopped.
                Harness.Frames(120);
                Assert.Equal(at, biter.position.value);
                Assert.Equal(Utils.GetMaxHealth(cat), cat.health.value);

                GameState.CreateUnpauseCommand();
                // RunUntil polls for up to 120 frames after the unpause; the first hit proves the
                // tree restarted.
                Assert.True(Harness.RunUntil(() => cat.health.value < Utils.GetMaxHealth(cat), 120), "no hit");
                Assert.NotEqual(at, biter.position.value);
            } finally {
                // The cleanup is guarded because the biter may not exist if an earlier step threw;
                // the mode, pause and health captured or set above are then restored.
                if (biter != null) biter.ReplaceDespawnCommand(0f);
                GameState.ReplaceGameMode(mode);
                GameState.CreateUnpauseCommand();
                cat.ReplaceHealth(Utils.GetMaxHealth(cat));
                Harness.Frames(2);
            }
        }

        // Entering the overworld plays its preset's particle systems; entering a cave, whose preset names none, stops them.
        [Fact]
        public void EnteringTheOverworldPlaysItsParticlesAndACaveStopsThem()
        {
            CombatWorld.SpawnHeroes();
            // The overworld preset is found by its scene name, and its first key picks the weather
            // system from the service's key/value array.
            ParticleSystemPreset preset = SceneDatabase.Instance.entries.Find(s => s.sceneName == "MainOverworld").particleSystemPreset;
            var service = (ParticleSystemService)Contexts.sharedInstance.framework.particleSystemService.value;
            ParticleSystem weather = Array.Find(service.particleSystemData, p => p.key == preset.keys[0]).value;
            CQ2.Environment environment = GameState.environment.value;
            SceneController overworld = WorldScenes.SceneOf("MainOverworld"), cave = null;
            try {
                // After one frame with the overworld scene live its particles must already be
                // playing; the cave scene created next must stop them.
                Harness.Frames(1);
                Assert.True(weather.isPlaying);
                cave = WorldScenes.CaveScene();
                Harness.Frames(1);
                Assert.False(weather.isPlaying);
            } finally {
                // Both scenes are destroyed and the environment captured before the test is
                // restored, so later tests do not start inside the cave.
                UnityEngine.Object.Destroy(overworld.gameObject);
                if (cave != null) UnityEngine.Object.Destroy(cave.gameObject);
                GameState.ReplaceEnvironment(environment);
                Harness.Frames(1);
            }
        }

        /// <summary>
        /// Each row clicks one button, and the callback must receive true for yes and false for no.
        /// </summary>
        [Theory]
        [InlineData("yesButton", true)]
        [InlineData("noButton", false)]
        public void ConfirmationPanelAnswersWithTheClickedButtonAndCloses(string button, bool answer)
        {
            CombatWorld.SpawnHeroes();
            // A click needs an EventSystem; one is created only when none exists, so repeated
            // tests never add a second.
            if (EventSystem.current == null) new GameObject("EventSystem").AddComponent<EventSystem>();
            var panel = Gui.panelCollection.confirmation;
            bool? answered = null;
            bool closed = false;

            Gui.ShowConfirmation("Sure?", yes => answered = yes);
            // The close callback is added after the show call, so it observes only the close
            // caused by the click.
            panel.AddPanelCloseCallback(() => closed = true);
            Harness.Frames(30);
            Assert.True(panel.baseCanvas.enabled);
            // The button is read from the panel's field named by the row's argument, so one test
            // body covers both buttons.
            EventSystem.current.Click(Field<Button>(panel, button).gameObject);
            Harness.Frames(30);

            // The answer starts as null, so if the callback never ran the comparison with a bool
            // fails.
            Assert.Equal(answer, answered);
            Assert.True(closed);
            Assert.False(panel.baseCanvas.enabled);
        }

        [Fact]
        public void TheCameraTargetsTheLeadHeroAndNotTheCompanion()
        {
            var (lead, companion) = CombatWorld.SpawnHeroes();
            Harness.Frames(2);

            var camera = ProCamera2D.Instance;
            // Both heroes are read as camera targets; horizontal influence 1 for the lead and 0
            // for the companion makes only the lead steer the camera.
            Assert.Equal(1f, camera.GetCameraTarget(lead.view.transform).TargetInfluenceH);
            Assert.Equal(0f, camera.GetCameraTarget(companion.view.transform).TargetInfluenceH);
        }

        [Fact]
        public void MusicOfLowerPriorityDoesNotInterruptThePlayingTrack()
        {
            CombatWorld.SpawnHeroes();
            var audio = Contexts.sharedInstance.audio;
            SoundData Track(string name)
            {
                var data = ScriptableObject.CreateInstance<SoundData>();
                // Each clip is one second of silent mono audio, 44100 samples at 44100 Hz, named
                // after its track so the source's clip name shows which track is playing.
                data.clip = AudioClip.Create(name, 44100, 1, 44100, false);
                return data;
            }
            SoundData boss = Track("Boss"), town = Track("Town"), quest = Track("Quest");
            // The first AudioSource on the AudioSystem object is taken as the music source.
            var bgm = GameObject.Find("AudioSystem").GetComponents<AudioSource>()[0];

            audio.CreateBGM(boss, 5);
            Harness.Frames(2);
            // Town at priority 1 is below Boss at 5, so after 60 frames Boss must still be
            // playing.
            audio.CreateBGM(town, 1);
            Harness.Frames(60);
            Assert.Equal("Boss", bgm.clip.name);

            // Quest has the same priority as Boss, so equal priority does replace the playing
            // track.
            audio.CreateBGM(quest, 5);
            Harness.Frames(60);
            Assert.Equal("Quest", bgm.clip.name);
            Assert.True(bgm.isPlaying && bgm.loop);
        }

        [Fact]
        public void AnAchievementCheckUnlocksOnTheNextFrameWithoutASignedInStore()
        {
            CombatWorld.SpawnHeroes();

            List<string> log = LogOf(() => {
                // The check is invoked and then one frame runs inside the capture, because the
                // unlock happens on the following frame.
                AchievementSystem.checkAchievement.Invoke(AchievementID.CatventureBegins);
                Harness.Frames(1);
            });

            // Only the start of the unlock line is matched, so the rest of the line's arguments
            // may vary.
            Assert.Contains(log, line => line.Contains("UnlockAchievement(ps4-index=7,"));
        }

        // F10 adds its thousand gold in a development build, and nothing in a release player.
        [Theory]
        [InlineData(true, 1000)]
        [InlineData(false, 0)]
        public void CheatKeysWorkOnlyInADevelopmentBuild(bool development, int goldAdded)
        {
            CombatWorld.SpawnHeroes();
            int gold = GameState.gold.value;
            // The build type is set before the key press so the cheat handler sees it, and it is
            // always set back to false afterwards.
            UnityEngine.Debug.isDebugBuild = development;
            try {
                // The key is held for one frame and released on the next, which makes a single
                // press and adds the gold only once.
                Input.SetKey(KeyCode.F10, true);
                Harness.Frames(1);
                Input.SetKey(KeyCode.F10, false);
                Harness.Frames(1);
                Assert.Equal(gold + goldAdded, GameState.gold.value);
            } finally {
                UnityEngine.Debug.isDebugBuild = false;
                GameState.ReplaceGold(gold);
            }
        }

        // A line typed into the cloud test scene's console runs its command, and the console shows the output.
        [Fact]
        public void TheCloudTestConsoleRunsATypedCommandAndShowsItsOutput()
        {
            Harness.Boot();
            var root = new GameObject("iCloudTest");
            // The object stays inactive while its components are added and wired, so their Awake
            // and OnEnable run only after the console reference is set.
            root.SetActive(false);
            var console = root.AddComponent<GUIDebugConsole>();
            Host.BootScene.Fill(console, 1);
            Host.BootScene.Set(root.AddComponent<iCloudTest>(), "console", console);
            root.SetActive(true);
            Harness.Frames(1);

            // Typing the command fills the output text that is read right after.
            Field<TMP_InputField>(console, "inputField").Type("help");

            string output = Field<TextMeshProUGUI>(console, "outputText").text;
            // Carriage returns are removed so the match holds with either line-ending style.
            Assert.Contains("help\nAvailable commands:\n", output.Replace("\r", ""));
            // The last line of the help list is expected to end with kvs.
            Assert.EndsWith("kvs", output.TrimEnd());
            UnityEngine.Object.Destroy(root);
        }

        // The Map button opens the map tab: the camera zooms out, and a pad's stick pans the map.
        [Fact]
        public void TheMapButtonZoomsOutAndThePadStickPansTheMap()
        {
            CombatWorld.SpawnHeroes();
            FrameworkContext framework = Contexts.sharedInstance.framework;
            InputContext input = Contexts.sharedInstance.input;
            SceneType sceneType = framework.sceneType.value;
            InputSystemType inputSystem = input.inputSystemType.value;
            // The test poses as the overworld on console input and pushes the World input state,
            // all of which the map button needs to be handled.
            framework.ReplaceSceneType(SceneType.Overworld);
            input.ReplaceInputSystemType(InputSystemType.Console);
            input.CreateInputStateCommand(InputStateCommand.Push, InputState.World);
            // The overworld scene's world references, as MainOverworld sets them (this scene holds none).
            WorldContext world = Contexts.sharedInstance.world;
            // The world references are set only when absent, and the same flag decides whether
            // they are removed again, so references from a real scene are left alone.
            bool ownWorld = !world.hasSunrayFader;
            if (ownWorld) {
                world.SetWater(null);
                world.SetSunrayFader(null);
                world.SetMinimapFaderManager(null);
                world.SetCloudFaderManager(null);
            }
            Harness.Frames(1);
            var service = (PC2DCameraService)framework.cameraService.value;
            Transform camera = ProCamera2D.Instance.GameCamera.transform;
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            try {
                FrontEndScenes.Press((int)GameActions.ButtonMap);
                Harness.Frames(60);
                // After 60 frames the camera's local z must match the service's zoomed-out value
                // to two decimal places.
                Assert.Equal(service.zoomedOutPositionZ, camera.localPosition.z, 2);

                // The x position is taken after the zoom, so any later change comes from the stick
                // alone.
                float x = camera.position.x;
                // The pan controller reads the stick as action 26.
                player.SetAxis(26, 1f);
                Harness.Frames(30);
                Assert.True(camera.position.x > x, $"{x} -> {camera.position.x}");
            } finally {
                // The stick is released first, then the map is closed and the input state, input
                // type and scene type are restored in the reverse order of setting them up.
                player.SetAxis(26, 0f);
                FrontEndScenes.Press((int)GameActions.ButtonMap);
                Harness.Frames(60);
                input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                input.ReplaceInputSystemType(inputSystem);
                framework.ReplaceSceneType(sceneType);
                if (ownWorld) {
                    world.RemoveWater();
                    world.RemoveSunrayFader();
                    world.RemoveMinimapFaderManager();
                    world.RemoveCloudFaderManager();
                }
                Harness.Frames(2);
            }
        }

        [Fact]
        public void TheHudManaBarFollowsTheLeadHero()
        {
            GameEntity cat = CombatWorld.SpawnHeroes().p1;
            int mana = cat.mana.value;
            try {
                // Mana is set to half the stat maximum using integer division, and 30 frames let
                // the HUD fill catch up before it is compared with 0.5 to two decimal places.
                cat.ReplaceMana(cat.stats.mana.Value / 2);
                Harness.Frames(30);
                Assert.Equal(0.5f, Gui.hUDController.player1WorldPanel.manaFill.PercentageFill, 2);
            } finally {
                cat.ReplaceMana(mana);
            }
        }

        [Fact]
        public void AnEffectPlaysWhereAskedAndGoesBackToItsPoolWhenItsStateEnds()
        {
            CombatWorld.SpawnHeroes();
            var data = ScriptableObject.CreateInstance<VFXData>();
            data.prefab = VfxPrefab();
            var pools = (UnityGameObjectPoolService)Contexts.sharedInstance.framework.gameObjectPoolService.value;
            var scenePools = pools.poolDatas;
            // The pool service is briefly given a list holding only the test prefab with no
            // prewarmed copies, initialised, and then handed the scene's list again for any later
            // initialisation.
            pools.poolDatas = new List<UnityGameObjectPoolService.PoolData> { new UnityGameObjectPoolService.PoolData { prefab = data.prefab, initialSize = 0 } };
            pools.Initialize();
            pools.poolDatas = scenePools;

            // The effect is created at (3, 4, 0), and two frames later its view must be at exactly
            // that point.
            GameEntity effect = Contexts.sharedInstance.game.CreateVFX(data, new Vector3(3f, 4f, 0f));
            Harness.Frames(2);
            VFX view = effect.vFX.view;
            Assert.Equal(new Vector3(3f, 4f, 0f), view.transform.position);
            Assert.True(effect.isEnabled);

            // Sixty frames outlast the 0.3-second active clip; a disabled effect and a true
            // private isPooled flag on the view show it went back to its pool.
            Harness.Frames(60);
            Assert.False(effect.isEnabled);
            Assert.True((bool)typeof(Gardaro.Core.PoolableMonoBehaviour).GetField("isPooled", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view));
        }

        /// <summary>An effect prefab: its animator plays the active state once on "Play".</summary>
        static GameObject VfxPrefab()
        {
            GameObject prefab = GameObject.CreatePrefab("Effect");
            var vfx = prefab.AddComponent<VFX>();
            vfx.animator = prefab.AddComponent<Animator>();
            var controller = new RuntimeAnimatorController();
            controller.AddState("Idle");
            // The active state carries VFXActiveAnimatorStateBehaviour, so the end of this
            // 0.3-second clip is what ends the effect.
            controller.AddState("Active", new AnimationClip { length = 0.3f }, ScriptableObject.CreateInstance<VFXActiveAnimatorStateBehaviour>());
            controller.AddTransition("Play", "Active");
            vfx.animator.runtimeAnimatorController = controller;
            // An empty array gives the effect nothing to turn toward the camera.
            vfx.rotateToCamera = new GameObject[0];
            return prefab;
        }

        [Fact]
        public void SignedOutGameCenterNeitherSignsInNorReportsProgress()
        {
            CombatWorld.SpawnHeroes();
            var services = SingletonMonoBehaviour<GameServiceManager>.Instance;
            bool? signedIn = null, reported = null;

            // Both callbacks are read right after the calls, with no frames in between.
            services.InitialAuthenticate(ok => signedIn = ok);
            services.ReportProgress("Kinghood", 100f, ok => reported = ok);

            Assert.False(services.authenticated);
            Assert.False(signedIn);
            // Reporting while signed out never calls back, so the result stays null rather than
            // false.
            Assert.Null(reported);
        }

        [Fact]
        public void ClickingASocialLinkOpensItsPageAndBackClosesTheMenu()
        {
            CombatWorld.SpawnHeroes();
            if (EventSystem.current == null) new GameObject("EventSystem").AddComponent<EventSystem>();
            var root = new GameObject("SocialMedia");
            // The object is inactive while the controller is added and its fields are filled, so
            // its Awake runs only once the references exist.
            root.SetActive(false);
            root.AddComponent<RectTransform>();
            var social = root.AddComponent<SocialMediaViewController>();
            Host.BootScene.Fill(social, 5);
            root.SetActive(true);
            bool closed = false;
            social.OnClose.AddListener(() => closed = true);

            social.Show();
            // Only the Discord click is inside the capture; the back button is clicked after it.
            List<string> log = LogOf(() => {
                EventSystem.current.Click(Field<Button>(Field<ImageMenuItem>(social, "discord"), "menuItemButton").gameObject);
                Harness.Frames(10);
            });
            EventSystem.current.Click(ButtonOf(Field<BackButton>(social, "backButton")).gameObject);
            Harness.Frames(30);

            // The Discord link must have been opened with the URL constant itself.
            Assert.Contains(log, line => line.Contains("OpenURL: " + Constants.Strings.DiscordURL));
            Assert.True(closed);
            Assert.False(social.IsShown());
            UnityEngine.Object.Destroy(root);
        }
    }
}

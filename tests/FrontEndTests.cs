// Start-up, scenes and the front end, each from its own entry point.
using System.IO;
using CatQuest.Data;
using CatQuest.Game.Meowdifier.UI;
using System.Linq;
using Gardaro.Framework.FileSystem;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Tests.Harness;
using static Tests.FrontEndScenes;

namespace Tests
{
    /// <summary>
    /// Each test either boots the harness or builds the combat world, then puts back in a finally
    /// block any shared state it changed: game systems, heroes, language, input type, flags and
    /// files on disk. This matters because Contexts.sharedInstance and the SceneManager lists are
    /// static and outlive a single test.
    /// </summary>
    public class FrontEndTests
    {
        /// <summary>
        /// An expression-bodied property, so it reads the shared contexts on every use rather than
        /// a copy taken when the test class is made.
        /// </summary>
        static FrameworkContext Framework => Contexts.sharedInstance.framework;

        [Fact]
        public void RuntimeInitialisationRegistersTheFileSystemAndKeepsTheInputManagerAcrossLoads()
        {
            Harness.Boot();

            // IsType both checks that the registered service is the standalone file system and
            // returns it cast, so its root directory can be checked on the real disk.
            var fileSystem = Assert.IsType<StandaloneFileSystem>(Framework.fileSystemService.value);
            Assert.True(Directory.Exists(fileSystem.GetRootDirectoryPath()));
            // The manager is found by its instantiated clone name. Its being in the
            // DontDestroyOnLoad scene is what keeps it alive, since a single-mode load in
            // SceneManager destroys the roots of every other scene.
            GameObject inputManager = GameObject.Find("Rewired Input Manager(Clone)");
            Assert.NotNull(inputManager);
            Assert.Equal("DontDestroyOnLoad", inputManager.scene.name);
        }

        [Fact]
        public void StoppingAndStartingTheGameSystemsTearsDownAndRecreatesBothHeroes()
        {
            CombatWorld.Build();
            try {
                // Stopping must leave no entity with player id 0, so the restart below has to make
                // the heroes anew.
                Bootstrap.StopGameSystems();
                Assert.False(Bootstrap.AreGameSystemsStarted());
                Assert.Null(Contexts.sharedInstance.game.GetEntityWithPlayerId(0));

                Bootstrap.StartGameSystems();
                Assert.True(Bootstrap.AreGameSystemsStarted());
                Assert.Equal(PlayerCharacter.Cat, Contexts.sharedInstance.game.GetEntityWithPlayerId(0).playerCharacter.value);
                Assert.Equal(PlayerCharacter.Dog, Contexts.sharedInstance.game.GetEntityWithPlayerId(1).playerCharacter.value);
                Harness.Frames(2);
            } finally {
                // The systems are restarted only if an assertion failed between stop and start.
                // The heroes are then spawned again through CombatWorld, as the other tests'
                // cleanup also does.
                if (!Bootstrap.AreGameSystemsStarted()) Bootstrap.StartGameSystems();
                CombatWorld.SpawnHeroes();
            }
        }

        [Fact]
        public void PushLoadsASceneOverTheCurrentOneAndPopReturnsToIt()
        {
            Harness.Boot();
            Assert.True(GoTo("Title"));
            // The object is moved by handle into the active Title scene, so its active flag shows
            // what the push does to the scene left underneath.
            GameObject titleObject = Root("TitleObject");
            titleObject.MoveToScene(SceneManager.GetActiveScene().handle);
            titleObject.SetActive(true);

            // A push keeps Title loaded but deactivates its objects, and the framework's scene
            // type follows the pushed scene.
            Assert.True(GoTo("Cave_001", SceneCommand.Push));
            Assert.Equal(SceneType.Cave, Framework.sceneType.value);
            Assert.False(titleObject.activeSelf);
            Assert.True(SceneManager.GetSceneByName("Title").isLoaded);

            // Pop takes no scene data: it goes back to the scene under the push and reactivates
            // its objects.
            Framework.CreateSceneCommand(SceneCommand.Pop, null, Transition);
            Assert.True(RunUntilIn("Title"));
            Assert.True(titleObject.activeSelf);
            // Unloading takes the scene out of SceneManager's loaded list, so the name lookup
            // gives handle 0 and IsValid is false.
            Assert.False(SceneManager.GetSceneByName("Cave_001").IsValid());
        }

        [Fact]
        public void ChoosingALanguageSavesItForTheNextLaunchAndGoesToTheTitle()
        {
            Harness.Boot();
            // The builder is registered before the load because stub scenes load with no objects
            // of their own.
            OnLoad("LanguageSelect", LanguageSelectScene);
            Assert.True(GoTo("LanguageSelect"));
            // The frames let the list be filled, so items exist before one is looked up.
            Harness.Frames(30);

            try {
                // First throws when no item has the code "ja", which fails the test at this point.
                LanguageSelectListItem japanese = Object.FindObjectsOfType<LanguageSelectListItem>().First(item => item.GetLanguageCode() == "ja");
                // The item's private button field is clicked through the EventSystem, just as a
                // pointer click would be.
                EventSystem.current.Click(Field<Button>(japanese, "button").gameObject);

                Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
                Assert.True(RunUntilIn("Title"));
                // The next launch reads the settings file when the framework starts.
                Assert.Equal("Japanese", SavedSettings.Load().language);
            } finally {
                // English is set back even when an assertion fails, since the current language is
                // shared by the tests that run later.
                LocalizationHelper.SetLanguage("English");
            }
        }

        /// <summary>
        /// Builds the smallest tree the language screen uses: an EventSystem for clicks, a
        /// list-item prefab, the view holding that prefab, and the scene component wired to the
        /// Title scene data and the shared transition.
        /// </summary>
        static GameObject LanguageSelectScene()
        {
            GameObject root = Root("LanguageSelectScene");
            Add<EventSystem>(Child(root, "EventSystem"));
            GameObject itemPrefab = GameObject.CreatePrefab("LanguageSelectListItem");
            Add<LanguageSelectListItem>(itemPrefab);
            var view = Add<LanguageSelectViewController>(Child(root, "LanguageSelect"), ("listItemPrefab", itemPrefab));
            // The true argument also finds inactive components. The scroll rect gets a Content
            // child of the root as its content, as a stub ScrollRect starts with none.
            view.GetComponentInChildren<ScrollRect>(true).content = Child(root, "Content").GetComponent<RectTransform>();
            Add<LanguageSelectScene>(root, ("languageSelectViewController", view),
                ("titleSceneData", Scene("Title")), ("transitionData", Transition));
            return root;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThePrologueGoesToTheTitleWhenSkippedOrWhenItsAnimationEnds(bool skip)
        {
            Harness.Boot();
            // The lambda that sets this runs only when Prologue loads. It is therefore set by the
            // time GoTo returns and is used below.
            CutsceneAnimationEventHandler handler = null;
            OnLoad("Prologue", () => {
                GameObject root = Root("Prologue");
                handler = Add<CutsceneAnimationEventHandler>(Child(root, "Cutscene"));
                Add<PrologueCutscene>(root, ("cutsceneAnimationEventHandler", handler),
                    ("titleSceneData", Scene("Title")), ("titleTransitionData", Transition));
                return root;
            });
            Assert.True(GoTo("Prologue"));

            // Skipping presses the submit action. Otherwise the end-of-animation event is sent by
            // name to the handler's object, the way an animation event would call it.
            if (skip) Press(Gardaro.Platforms.PS4Utility.GetSubmitActionId());
            else handler.gameObject.SendMessage("AnimationEvent_OnCutsceneEnd");

            Assert.True(RunUntilIn("Title"));
        }

        [Fact]
        public void TheIntroShowsTheSkipHintOnTheFirstPressAndSkipsToTheOverworldOnTheNext()
        {
            Harness.Boot();
            CanvasGroup hint = null;
            OnLoad("Intro", () => {
                GameObject root = Root("Intro");
                var intro = Add<IntroCutscene>(root, ("transitionData", Transition));
                // The hint is taken from the intro's own field, and a ButtonHint is placed under
                // it for the intro to use.
                hint = Field<CanvasGroup>(intro, "consoleSkipHint");
                Add<ButtonHint>(Child(hint.gameObject, "ButtonHint"));
                return root;
            });
            Assert.True(GoTo("Intro"));
            int submit = Gardaro.Platforms.PS4Utility.GetSubmitActionId();

            // The first press only shows the hint: after 30 frames its alpha is full and the
            // active scene is still Intro.
            Press(submit);
            Harness.Frames(30);
            Assert.Equal(1f, hint.alpha);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);

            // Only the second press leaves the intro, for the overworld.
            Press(submit);
            Assert.True(RunUntilIn("MainOverworld"));
        }

        [Fact]
        public void TheDemoEndMenuReturnsToTheTitle()
        {
            Harness.Boot();
            OnLoad("DemoEnd", () => {
                GameObject root = Root("DemoEnd");
                Add<EventSystem>(Child(root, "EventSystem"));
                Add<DemoEndScene>(root);
                return root;
            });
            Assert.True(GoTo("DemoEnd"));
            // The frames let the menu come up before its item is clicked.
            Harness.Frames(70);
            try {
                var menu = Field<DemoEndSceneMenu>(Object.FindObjectOfType<DemoEndScene>(), "menu");
                EventSystem.current.Click(Field<Button>(Field<TextMenuItem>(menu, "returnToTitleMenuItem"), "menuItemButton").gameObject);
                // The returning flag is set by the click itself, before the Title load that
                // follows.
                Assert.True(Contexts.sharedInstance.gameState.isReturningToTitle);
                Assert.True(RunUntilIn("Title"));
            } finally {
                // The flag is cleared and an unpause command is queued, then run by one frame, so
                // later tests do not start paused or returning.
                Contexts.sharedInstance.gameState.isReturningToTitle = false;
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();
                Harness.Frames(1);
            }
        }

        [Fact]
        public void OnTheTitleAnyButtonThenSoloNewGameInTheFirstSlotStartsTheIntro()
        {
            Harness.Boot();
            // The title screen runs with the game systems stopped, as after leaving a gameplay scene.
            bool started = Bootstrap.AreGameSystemsStarted();
            if (started) Bootstrap.StopGameSystems();
            try {
                // The first slot is empty (a save there would first ask to be overwritten).
                Framework.fileSystemService.value.Delete(SavedGameHelper.savedGamePaths[0]);
                OnLoad("Title", TitleScene);
                Assert.True(GoTo("Title"));
                Harness.Frames(5);
                StartANewGameFromTheTitle();
            } finally {
                if (started && !Bootstrap.AreGameSystemsStarted()) {
                    Bootstrap.StartGameSystems();
                    CombatWorld.SpawnHeroes();
                }
            }
        }

        // Under touch input the title's menus select nothing: a UI action on the game-mode menu, the game menu and the save-slot screen throws nothing.
        [Fact]
        public void UnderTouchInputTheTitleMenusTakeAUIActionWithoutAnException()
        {
            Harness.Boot();
            bool started = Bootstrap.AreGameSystemsStarted();
            if (started) Bootstrap.StopGameSystems();
            InputContext input = Contexts.sharedInstance.input;
            try {
                OnLoad("Title", TitleScene);
                Assert.True(GoTo("Title"));
                // Touch is set after the title has loaded, so the menus take their UI actions
                // under touch input.
                input.ReplaceInputSystemType(InputSystemType.Touch);
                Harness.Frames(5);
                // ExceptionsOf gathers what the steps throw. Assert.Empty then fails with the
                // gathered exceptions listed.
                Assert.Empty(Harness.ExceptionsOf(() => {
                    Press(Gardaro.Platforms.PS4Utility.GetSubmitActionId());
                    Object.FindObjectOfType<TitleSceneCanvasAnimator>().gameObject.SendMessage("AnimationEvent_OnMenuBecameVisible");
                    Harness.Frames(30);
                    var menu = Field<TitleSceneMenuViewController>(Object.FindObjectOfType<TitleScene>(), "menu");
                    // Down is sent once on the game-mode menu, once on the game menu and once on
                    // the save-slot screen, each time with nothing selected under touch.
                    UIInput(UIInputActions.Down);
                    EventSystem.current.Click(Field<Button>(Field<TitleSceneMenuItemView>(Field<TitleSceneGameModeMenu>(menu, "gameModeMenu"), "soloMenuItem"), "button").gameObject);
                    Harness.Frames(30);
                    UIInput(UIInputActions.Down);
                    EventSystem.current.Click(Field<Button>(Field<TitleSceneMenuItemView>(Field<TitleSceneGameMenu>(menu, "gameMenu"), "newGameMenuItem"), "button").gameObject);
                    Harness.Frames(30);
                    UIInput(UIInputActions.Down);
                }));
            } finally {
                // Console input is put back and given a frame before the game systems are
                // restarted.
                input.ReplaceInputSystemType(InputSystemType.Console);
                Harness.Frames(1);
                if (started && !Bootstrap.AreGameSystemsStarted()) {
                    Bootstrap.StartGameSystems();
                    CombatWorld.SpawnHeroes();
                }
            }
        }

        /// <summary>
        /// Goes through New Game, the first slot and the difficulty using submits alone. It then
        /// checks the chosen save before waiting for the Intro load.
        /// </summary>
        static void StartANewGameFromTheTitle()
        {
            ClickOnTheTitle("newGameMenuItem");
            Harness.Frames(30);
            UIInput(UIInputActions.Submit); // the first slot
            Harness.Frames(30);
            UIInput(UIInputActions.Submit); // the difficulty

            Assert.Equal(SavedGameHelper.savedGamePaths[0], Contexts.sharedInstance.gameState.savedGame.value.path);
            // Same, not Equal: the game state must hold the very instance SavedGameHelper keeps
            // for slot 0.
            Assert.Same(Contexts.sharedInstance.gameState.savedGame.value, SavedGameHelper.localSavedGames[0]);
            Assert.True(RunUntilIn("Intro"));
        }

        /// <summary>Any button, Solo, then the game menu's item; the game menu.</summary>
        static TitleSceneGameMenu ClickOnTheTitle(string gameMenuItem)
        {
            // The animation event that shows the menu is sent by hand, not waited for from an
            // animator.
            Press(Gardaro.Platforms.PS4Utility.GetSubmitActionId());
            Object.FindObjectOfType<TitleSceneCanvasAnimator>().gameObject.SendMessage("AnimationEvent_OnMenuBecameVisible");
            Harness.Frames(30);
            UIInput(UIInputActions.Submit); // Solo
            // The submit on the game-mode menu has already set single-player mode before the game
            // menu is reached.
            Assert.Equal(GameMode.SinglePlayer, Contexts.sharedInstance.gameState.gameMode.value);
            Harness.Frames(30);

            // The game menu is reached through private fields from TitleScene downwards, and the
            // named item's button is clicked.
            var gameMenu = Field<TitleSceneGameMenu>(Field<TitleSceneMenuViewController>(Object.FindObjectOfType<TitleScene>(), "menu"), "gameMenu");
            EventSystem.current.Click(Field<Button>(Field<TitleSceneMenuItemView>(gameMenu, gameMenuItem), "button").gameObject);
            return gameMenu;
        }

        // The save-slot screen's Mew Game, with the pad: the first (empty) slot opens the modifier
        // panel listing the eight modifiers; Down and Sort pick the second, Submit confirms the pick and then
        // the confirmation, and a Mew Game with that one modifier starts in the slot.
        [Fact]
        public void AMewGameStartsFromTheSaveSlotScreenWithTheModifierPickedWithThePad()
        {
            Harness.Boot();
            bool started = Bootstrap.AreGameSystemsStarted();
            if (started) Bootstrap.StopGameSystems();
            var gameState = Contexts.sharedInstance.gameState;
            IFileSystem fileSystem = Framework.fileSystemService.value;
            // Slot 1's file is read from disk first, so the finally block can write it back
            // exactly, or delete it if there was none.
            string finished = fileSystem.GetFilePath(SavedGameHelper.savedGamePaths[1]);
            byte[] saved = File.Exists(finished) ? File.ReadAllBytes(finished) : null;
            try {
                // The title offers a Mew Game once a game is finished; the first slot is empty.
                new SavedGame(SavedGameHelper.savedGamePaths[1]) { isFinalQuestCompleted = true }.Save();
                fileSystem.Delete(SavedGameHelper.savedGamePaths[0]);
                OnLoad("Title", TitleScene);
                Assert.True(GoTo("Title"));
                Harness.Frames(5);
                var slots = Field<SavedGameSlotSelectViewController>(ClickOnTheTitle("mewGameMenuItem"), "savedGameSlotSelect");
                Harness.Frames(30);
                UIInput(UIInputActions.Submit); // the first slot
                Harness.Frames(30);
                var modifiers = Field<MeowdifierSelectPanelViewController>(slots, "meowdifierSelectPanel");
                // One list item per modifier, each made from the prefab that TitleScene gives the
                // panel.
                Assert.Equal(8, modifiers.GetComponentsInChildren<MeowdifiersSelectListItem>().Length);
                UIInput(UIInputActions.Down);
                UIInput(UIInputActions.Sort);
                UIInput(UIInputActions.Submit); // the pick
                Harness.Frames(30);
                UIInput(UIInputActions.Submit); // the confirmation

                Assert.True(gameState.isMewGame);
                // The pick that Down and Sort made is the NakedPaws flag alone.
                Assert.Equal(MewGameFlags.NakedPaws, gameState.mewGameFlags.value);
                Assert.Equal(SavedGameHelper.savedGamePaths[0], gameState.savedGame.value.path);
                Assert.True(RunUntilIn("MainOverworld"));
            } finally {
                Restore(finished, saved);
                gameState.Reset();   // the next game starts from its own state, not this Mew Game's
                if (started && !Bootstrap.AreGameSystemsStarted()) {
                    Bootstrap.StartGameSystems();
                    CombatWorld.SpawnHeroes();
                }
            }
        }

        /// <summary>
        /// Replaces the UI input on the GUI base entity and runs two frames, so each action is
        /// handled before the next one replaces it.
        /// </summary>
        static void UIInput(UIInputActions action)
        {
            Contexts.sharedInstance.gUI.gUIBaseEntity.ReplaceUIInput(0, action);
            Harness.Frames(2);
        }

        /// <summary>
        /// Makes one prefab holding TItem and sets it as listItemPrefab on every TView in the tree,
        /// inactive ones included. Each scroll rect under such a view gets its own Content child as
        /// content, since a stub ScrollRect starts with none.
        /// </summary>
        static void Prefab<TView, TItem>(GameObject root) where TView : Component where TItem : Component
        {
            GameObject item = GameObject.CreatePrefab(typeof(TItem).Name);
            Add<TItem>(item);
            foreach (TView view in root.GetComponentsInChildren<TView>(true)) {
                Set(view, "listItemPrefab", item);
                foreach (ScrollRect scroll in view.GetComponentsInChildren<ScrollRect>(true)) scroll.content = Child(scroll.gameObject, "Content").GetComponent<RectTransform>();
            }
        }

        static GameObject TitleScene()
        {
            GameObject root = Root("TitleScene");
            Add<EventSystem>(Child(root, "EventSystem"));
            // A bare TitleScene has to exist first so the menu's titleScene field can refer to it.
            var title = root.AddComponent<TitleScene>();
            var menu = Add<TitleSceneMenuViewController>(Child(root, "Menu"), ("titleScene", title));
            // What the scene's lists and prefabs hold: six save slots, the language, binding and modifier list items.
            foreach (var slots in root.GetComponentsInChildren<SavedGameSlotSelectViewController>(true))
                Set(slots, "savedGameSlotViews", Enumerable.Range(1, Constants.Caps.NumSaveFiles)
                    .Select(i => Add<SaveFileInfoPanel_SavedGame>(Child(slots.gameObject, "Slot" + i))).ToList());
            // A slot's delete button is drawn by its image.
            foreach (Button delete in root.GetComponentsInChildren<DeleteButton>(true).Select(d => Field<Button>(d, "button")))
                delete.image = delete.gameObject.AddComponent<Image>();
            Prefab<LanguageSelectViewController, LanguageSelectListItem>(root);
            Prefab<ButtonBindingsViewController, ButtonBindingsListItem>(root);
            Prefab<MeowdifierSelectPanelViewController, MeowdifiersSelectListItem>(root);
            // A modifier row holds its button hint; a modifier listing, its indicator and group prefabs.
            Add<ButtonHint>(Child(Field<GameObject>(root.GetComponentInChildren<MeowdifierSelectPanelViewController>(true), "listItemPrefab"), "ButtonHint"));
            foreach (MeowdifierListing listing in root.GetComponentsInChildren<MeowdifierListing>(true)) {
                // Each listing gets its own pair of prefabs. Each group prefab has its
                // maxChildCount field set to 4.
                GameObject indicator = GameObject.CreatePrefab("MeowdifierItemIndicator"), group = GameObject.CreatePrefab("MeowdifierItemGroup");
                Add<MeowdifierItemIndicator>(indicator);
                Add<MeowdifierItemGroup>(group, ("maxChildCount", 4));
                Set(listing, "indicatorPrefab", indicator);
                Set(listing, "groupPrefab", group);
            }
            // The menu, the Intro scene data and the shared transition for both transition fields
            // are wired last, once the menu tree beneath them is complete.
            Add<TitleScene>(root, ("menu", menu), ("introSceneData", Scene("Intro")), ("introTransitionData", Transition), ("transitionData", Transition));
            return root;
        }

        // Leaving the overworld stops the game systems.
        [Fact]
        public void EnteringTheOverworldStartsTheGameLoadsTheSaveAndSpawnsBothHeroesAtTheCheckpoint()
        {
            CombatWorld.Build();
            try {
                // As on the title screen: the systems are stopped and the chosen save is set.
                Bootstrap.StopGameSystems();
                var gameState = Contexts.sharedInstance.gameState;
                // The save for slot 5 is only set in the game state, not written. Its path is
                // checked again after the overworld starts.
                gameState.ReplaceSavedGame(new SavedGame(SavedGameHelper.savedGamePaths[5]));
                gameState.ReplaceGameDifficulty(GameDifficulty.Normal);
                MainOverworld overworld = null;
                OnLoad("MainOverworld", () => {
                    GameObject root = Root("MainOverworld");
                    overworld = Add<MainOverworld>(root, ("p1UnitData", CombatWorld.Cat), ("p2UnitData", CombatWorld.Dog));
                    // This scene's data names no quests.
                    overworld.firstMainQuest = overworld.newGamePlusFirstMainQuest = overworld.mewGameFirstMainQuest = null;
                    overworld.lionCave = null;
                    // The two spawn points are set apart, at x 3 and x 4.
                    overworld.p1SpawnPoint.position = new Vector3(3f, 0f);
                    overworld.p2SpawnPoint.position = new Vector3(4f, 0f);
                    return root;
                });
                Assert.True(GoTo("MainOverworld"));

                Assert.True(Bootstrap.AreGameSystemsStarted());
                Assert.Equal(SavedGameHelper.savedGamePaths[5], gameState.savedGame.value.path);
                GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
                Assert.Same(CombatWorld.Cat, p1.unit.data);
                // The first hero must stand at the p1position stored in the game state's
                // checkpoint.
                Assert.Equal(gameState.checkpoint.p1position, p1.position.value);

                // Going to Title is what stops the systems again here.
                Assert.True(GoTo("Title"));
                Assert.False(Bootstrap.AreGameSystemsStarted());
            } finally {
                // The overworld was left before the heroes' wake ended, which turns the camera's follow back on.
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.enabled = true;
                if (!Bootstrap.AreGameSystemsStarted()) Bootstrap.StartGameSystems();
                CombatWorld.SpawnHeroes();
            }
        }

        [Fact]
        public void TheDemoEndsTwoSecondsAfterItsTargetQuestIsCompleted()
        {
            CombatWorld.SpawnHeroes();
            // The first database entry is the target both of the demo script and of the completion
            // below.
            QuestID target = QuestDatabase.Instance.entries[0];
            // The scene's quest runner, starting after the demo script, makes the quest entities anew.
            QuestContext quests = Contexts.sharedInstance.quest;
            foreach (QuestEntity q in quests.GetEntities().Where(q => q.hasQuestID)) q.Destroy();
            OnLoad("Demo", () => {
                GameObject root = Root("Demo");
                Add<DemoScript>(root, ("targetQuestId", target), ("demoEndSceneData", Scene("DemoEnd")), ("sceneTransitionData", Transition));
                root.AddComponent<QuestSystemsRunner>();
                return root;
            });
            Assert.True(GoTo("Demo"));
            try {
                // The scene must still be Demo after 90 frames, so the end waits after the
                // completion instead of following it at once.
                quests.CompleteQuest(target);
                Harness.Frames(90);
                Assert.Equal("Demo", SceneManager.GetActiveScene().name);
                Assert.True(RunUntilIn("DemoEnd"));
            } finally {
                // The quest is marked not completed again, then an unpause is queued and run by
                // one frame, as in the DemoEnd test's cleanup.
                quests.GetEntityWithQuestID(target).isQuestCompleted = false;
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();
                Harness.Frames(1);
            }
        }

        // A reset (game over in a pushed scene) pops at once; with nothing pushed it does nothing.
        [Fact]
        public void ResetPopsAPushedSceneWithoutATransitionAndIsIgnoredOtherwise()
        {
            Harness.Boot();
            Assert.True(GoTo("Title"));
            Assert.True(GoTo("Cave_001", SceneCommand.Push));

            Framework.CreateSceneCommand(SceneCommand.Reset, null, null);
            // No transition exit has started, so the reset pops without one.
            Assert.False(Framework.sceneTransitionEntity.isTransitionExitStarted);
            // The pop is given up to 60 frames to make Title active again.
            Assert.True(Harness.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 60));

            // Now nothing is pushed, so a second reset must leave Title active and loaded after 30
            // frames.
            Framework.CreateSceneCommand(SceneCommand.Reset, null, null);
            Harness.Frames(30);
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Assert.True(SceneManager.GetActiveScene().isLoaded);
        }

        // A settings file that cannot be read gives its backup copy, or with none the
        // defaults (no language: the next launch asks for it again).
        [Theory]
        [InlineData(true, "Arabic")]
        [InlineData(false, null)]
        public void AnUnreadableSettingsFileLoadsItsBackupOrElseTheDefaults(bool backup, string language)
        {
            Harness.Boot();
            IFileSystem fileSystem = Framework.fileSystemService.value;
            // The backup copy sits at the settings path with ".bak" added.
            string path = fileSystem.GetFilePath(Constants.Paths.SavedSettings), backupPath = path + ".bak";
            byte[] saved = File.Exists(path) ? File.ReadAllBytes(path) : null;
            byte[] savedBackup = File.Exists(backupPath) ? File.ReadAllBytes(backupPath) : null;
            try {
                // A readable file naming Arabic is written first, so the backup, when one is made,
                // is a good copy.
                fileSystem.Serialize(Constants.Paths.SavedSettings, new SavedSettings { language = "Arabic" });
                if (backup) File.Copy(path, backupPath, true);
                else File.Delete(backupPath);
                // Only the main file is spoiled. With a backup, Load falls back to it and gives
                // Arabic; with no .bak, it gives the defaults and a null language.
                File.WriteAllText(path, "not a settings file");

                SavedSettings settings = SavedSettings.Load();
                Assert.Equal(language, settings.language);
            } finally {
                Restore(path, saved);
                Restore(backupPath, savedBackup);
            }
        }

        /// <summary>
        /// Puts a file back as it was before the test: the saved bytes, or no file when the saved
        /// bytes are null. File.Delete raises nothing when the file is already gone.
        /// </summary>
        static void Restore(string path, byte[] bytes)
        {
            if (bytes != null) File.WriteAllBytes(path, bytes);
            else File.Delete(path);
        }
    }
}

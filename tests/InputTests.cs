// Input jobs: settings and controls (options, remapping, controller assignment) and input (console
// input to commands, the input-state stack and cursor, console/touch switch, touch controls).
using System;
using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.Harness;
using Object = UnityEngine.Object;

namespace Tests
{
    public class InputTests
    {
        static InputContext InputCtx => Contexts.sharedInstance.input;

        /// <summary>Both heroes in play, with the game systems running (a test may have stopped them).</summary>
        static (GameEntity p1, GameEntity p2) Heroes()
        {
            CombatWorld.Build();
            Harness.StartGame();
            return CombatWorld.SpawnHeroes();
        }

        /// <summary>Sets the input state as a scene does and runs a frame so the stack system applies it.</summary>
        static void SetState(InputState state)
        {
            InputCtx.CreateInputStateCommand(InputStateCommand.Set, state);
            Harness.Frames(1);
        }

        [Fact]
        public void AttackButtonOfPlayer0ReachesTheHeroAsInteractThenAttackCommand()
        {
            var (p1, _) = Heroes();
            Player player = ReInput.players.GetPlayer(0);
            try {
                SetState(InputState.World);
                player.SetButton((int)GameActions.Attack, true);
                Assert.True(Harness.RunUntil(() => p1.hasInteractCommand, 5));
                // Held: the long press is the attack, toward the facing.
                Assert.True(Harness.RunUntil(() => p1.hasAttackCommand, 30));
            } finally {
                player.SetButton((int)GameActions.Attack, false);
                Harness.Frames(2);
                SetState(InputState.None);
            }
        }

        [Fact]
        public void MoveAxesSteerTheHeroOnlyInWorldState()
        {
            var (p1, _) = Heroes();
            Player player = ReInput.players.GetPlayer(0);
            try {
                SetState(InputState.World);
                player.SetAxis((int)GameActions.GlobalMoveHorizontal, 1f);
                Harness.Frames(3);
                Assert.Equal(Vector2.right, p1.moveDirection.value);
                Assert.True(p1.isMoving);

                SetState(InputState.Menu);
                Harness.Frames(2);
                Assert.Equal(Vector2.zero, p1.moveDirection.value);
                Assert.False(p1.isMoving);
            } finally {
                player.SetAxis((int)GameActions.GlobalMoveHorizontal, 0f);
                Harness.Frames(2);
                SetState(InputState.None);
            }
        }

        [Fact]
        public void PurreMagicMewGameKeepsTheHeldAttackFromAttacking()
        {
            var (p1, _) = Heroes();
            var gameState = Contexts.sharedInstance.gameState;
            Player player = ReInput.players.GetPlayer(0);
            bool wasMewGame = gameState.isMewGame;
            MewGameFlags flags = gameState.mewGameFlags.value;
            try {
                gameState.isMewGame = true;
                gameState.ReplaceMewGameFlags(MewGameFlags.PurreMagic);
                SetState(InputState.World);
                player.SetButton((int)GameActions.Attack, true);
                Harness.Frames(30);
                Assert.False(p1.hasAttackCommand);
                Assert.False(p1.isAttacking);
            } finally {
                player.SetButton((int)GameActions.Attack, false);
                Harness.Frames(2);
                gameState.ReplaceMewGameFlags(flags);
                gameState.isMewGame = wasMewGame;
                SetState(InputState.None);
            }
        }

        [Fact]
        public void APressPendingWhenTheModeChangesIsDropped()
        {
            var (p1, _) = Heroes();
            Player player = ReInput.players.GetPlayer(0);
            try {
                SetState(InputState.World);
                player.SetButton((int)GameActions.Attack, true);
                Harness.Frames(1);
                // The press is emitted; the menu opens before the frame that would act on it.
                InputCtx.CreateInputStateCommand(InputStateCommand.Push, InputState.Menu);
                Harness.Frames(1);
                Assert.False(p1.hasInteractCommand);
            } finally {
                player.SetButton((int)GameActions.Attack, false);
                Harness.Frames(2);
                SetState(InputState.None);
            }
        }

        [Fact]
        public void PushedStatesStackAndPopReturnsToTheOneBelow()
        {
            Harness.Boot();
            var maps = ReInput.players.GetPlayer(0).controllers.maps;
            ControllerMap worldMap = maps.GetMap(ControllerType.Keyboard, 0, "World", "Default");
            ControllerMap uiMap = maps.GetMap(ControllerType.Keyboard, 0, "UI", "Default");
            try {
                SetState(InputState.None);
                InputCtx.CreateInputStateCommand(InputStateCommand.Push, InputState.World);
                InputCtx.CreateInputStateCommand(InputStateCommand.Push, InputState.Menu);
                Harness.Frames(1);
                Assert.Equal(InputState.Menu, InputCtx.inputState.value);
                Assert.False(worldMap.enabled);
                Assert.True(uiMap.enabled);

                InputCtx.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Harness.Frames(1);
                Assert.Equal(InputState.World, InputCtx.inputState.value);
                // Player 0's keyboard maps follow the state: World maps on, UI maps off.
                Assert.True(worldMap.enabled);
                Assert.False(uiMap.enabled);
            } finally {
                SetState(InputState.None);
            }
        }

        [Fact]
        public void SetReplacesTheWholeStackAndPoppingPastTheBottomKeepsTheMode()
        {
            Harness.Boot();
            try {
                InputCtx.CreateInputStateCommand(InputStateCommand.Push, InputState.World);
                InputCtx.CreateInputStateCommand(InputStateCommand.Push, InputState.Menu);
                InputCtx.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
                Harness.Frames(1);
                Assert.Equal(InputState.UI, InputCtx.inputState.value);

                // Set left UI alone on the stack: popping it does not go back to Menu or World.
                InputCtx.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Harness.Frames(1);
                Assert.Equal(InputState.UI, InputCtx.inputState.value);
            } finally {
                SetState(InputState.None);
            }
        }

        [Fact]
        public void ShowAndHideCursorFreeAndLockTheMouse()
        {
            Harness.Boot();
            bool before = Cursor.visible;
            try {
                InputCtx.HideCursor();
                Harness.Frames(1);
                Assert.False(Cursor.visible);
                Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

                InputCtx.ShowCursor();
                Harness.Frames(1);
                Assert.True(Cursor.visible);
                Assert.Equal(CursorLockMode.None, Cursor.lockState);
            } finally {
                InputCtx.ReplaceCursor(before);
                Harness.Frames(1);
            }
        }

        [Fact]
        public void SwitchingToTouchAndBackSwapsTheInputFeatureAndThePlayerBehaviour()
        {
            var (p1, _) = Heroes();
            try {
                InputCtx.ReplaceInputSystemType(InputSystemType.Touch);
                Harness.Frames(1);
                Assert.Same(InputCtx.inputSystem.touch, InputCtx.activeInputSystem.value);
                Assert.False(ReInput.controllers.Keyboard.enabled);
                Assert.True(Cursor.visible);
                Assert.True(p1.hasAIBehavior);

                InputCtx.ReplaceInputSystemType(InputSystemType.Console);
                Harness.Frames(1);
                Assert.Same(InputCtx.inputSystem.console, InputCtx.activeInputSystem.value);
                Assert.True(ReInput.controllers.Keyboard.enabled);
                Assert.False(Cursor.visible);
                Assert.False(p1.hasAIBehavior);
            } finally {
                if (InputCtx.inputSystemType.value != InputSystemType.Console) {
                    InputCtx.ReplaceInputSystemType(InputSystemType.Console);
                    Harness.Frames(1);
                }
            }
        }

        static void Hold(GameActions action) => Harness.Hold((int)action, 2);

        [Fact]
        public void OptionsMenuStepsTheMusicVolumeAndSavesItOnClose()
        {
            // Heroes in play: the direction holds of the pad arrive as menu moves of player 0.
            Heroes();
            SavedSettings settings = Contexts.sharedInstance.framework.savedSettings.value;
            float before = settings.bgmVolume;
            settings.bgmVolume = 0.5f;
            GameObject root = FrontEndScenes.Root("GameOptions");
            var options = FrontEndScenes.Add<GameOptionsViewController>(root);
            root.SetActive(true);
            bool closed = false;
            try {
                options.OnClose.AddListener(() => closed = true);
                options.Show();
                SetState(InputState.UI);
                var bgm = Field<SliderMenuItem>(options, "bgmVolumeSlider");
                for (int i = 0; i < 12 && !Field<bool>(bgm, "isSelected"); i++) Hold(GameActions.GlobalDirectionUp);
                Hold(GameActions.GlobalDirectionRight);
                Assert.Equal(0.6f, Contexts.sharedInstance.audio.bGMVolume.value, 3);

                Hold(GameActions.UIConfirm);
                Assert.True(closed);
                Assert.Equal(0.6f, SavedSettings.Load().bgmVolume, 3);
            } finally {
                Object.Destroy(root);
                Contexts.sharedInstance.audio.ReplaceBGMVolume(before);
                settings.Save();
                SetState(InputState.None);
            }
        }

        [Fact]
        public void Spell4RowRefusesAReservedKeyTakesKThatCastsKeepsItAndDefaultsPutsItBack()
        {
            var (p1, _) = Heroes();
            KeyCode[] defaults = BindingsScreen.Keys(GameActions.Spell4);
            var slots = new List<int>();
            IGroup<CombatEntity> spellCommands = Contexts.sharedInstance.combat.GetGroup(CombatMatcher.SpellSlot);
            GroupChanged<CombatEntity> cast = (group, e, index, component) => { if (e.source.value == p1) slots.Add(e.spellSlot.value); };
            using var screen = new BindingsScreen();
            try {
                SetState(InputState.UI);
                screen.OpenBindings();
                screen.ClickRow("SPELL4");
                BindingsScreen.Key(KeyCode.Return);
                Assert.Equal(defaults, BindingsScreen.Keys(GameActions.Spell4));

                // Once the refusal has played, the prompt listens again.
                Harness.Frames(90);
                BindingsScreen.Key(KeyCode.K);
                Assert.Equal(new[] { KeyCode.K }, BindingsScreen.Keys(GameActions.Spell4));
                screen.CloseBindings();

                SetState(InputState.World);
                spellCommands.OnEntityAdded += cast;
                Input.SetKey(KeyCode.K, true);
                Harness.Frames(20);
                Input.SetKey(KeyCode.K, false);
                Harness.Frames(2);
                Assert.Contains(3, slots);

                // The next launch starts from the defaults; the screen reads the saved bindings back.
                SetState(InputState.UI);
                ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
                screen.OpenBindings();
                Assert.Equal(new[] { KeyCode.K }, BindingsScreen.Keys(GameActions.Spell4));

                screen.ClickRow("DEFAULTS");
                Assert.Equal(defaults, BindingsScreen.Keys(GameActions.Spell4));
            } finally {
                spellCommands.OnEntityAdded -= cast;
                SetState(InputState.None);
            }
        }

        /// <summary>Reserved keys take no other action; an arrow may go back to its own direction; Escape cancels.</summary>
        [Theory]
        [InlineData("LEFT", KeyCode.LeftArrow, GameActions.GlobalMoveHorizontal, Pole.Negative, true, true)]
        [InlineData("RIGHT", KeyCode.LeftArrow, GameActions.GlobalMoveHorizontal, Pole.Positive, false, false)]
        [InlineData("ATTACK", KeyCode.Escape, GameActions.Attack, Pole.Positive, false, true)]
        public void ReservedKeysAndEscapeInTheRemapPrompt(string row, KeyCode key, GameActions action, Pole pole, bool bound, bool closed)
        {
            using var screen = new BindingsScreen();
            screen.OpenBindings();
            screen.ClickRow(row);
            BindingsScreen.Key(key);
            Assert.Equal(bound, BindingsScreen.Keys(action, pole).Contains(key));
            Harness.Frames(2);
            Assert.Equal(closed, screen.Changes == 1);
        }

        /// <summary>The prompt's back button stops the listening and gives the screen its input back, as Escape does, so it can be left.</summary>
        [Fact]
        public void TheRemapPromptsBackButtonStopsListeningAndTheScreenCanBeLeft()
        {
            using var screen = new BindingsScreen();
            KeyCode[] defaults = BindingsScreen.Keys(GameActions.Attack);
            screen.OpenBindings();
            screen.ClickRow("ATTACK");
            screen.ClosePrompt();
            Assert.Equal(1, screen.Changes);
            BindingsScreen.Key(KeyCode.K);
            Assert.Equal(defaults, BindingsScreen.Keys(GameActions.Attack));
            screen.CloseBindings();
            Assert.False(screen.BindingsShown);
        }

        [Fact]
        public void SubmitOnTheKeyboardClaimsTheFirstFreeSlotForKeyboardAndMouse()
        {
            Harness.Boot();
            GameObject root = FrontEndScenes.Root("ControllerSelect");
            var widgets = new List<ControllerSelectWidget> {
                FrontEndScenes.Add<ControllerSelectWidget>(FrontEndScenes.Child(root, "Player1")),
                FrontEndScenes.Add<ControllerSelectWidget>(FrontEndScenes.Child(root, "Player2")),
            };
            var view = FrontEndScenes.Add<ControllerSelectViewController>(root, ("controllerSelectWidgets", widgets));
            root.SetActive(true);
            Player system = ReInput.players.GetSystemPlayer();
            Joystick pad = null;
            void Submit()
            {
                system.SetButton((int)ActionId.SubmitUI, false);
                Harness.Frames(1);
                system.SetButton((int)ActionId.SubmitUI, true);
                Harness.Frames(2);
            }
            try {
                view.Initialize(2);
                view.Show();
                system.SetButton((int)ActionId.SubmitUI, true);
                Harness.Frames(2);
                Assert.Equal(ControllerSelectControllerType.KeyboardAndMouse, widgets[0].controllerType);
                Assert.Equal(ControllerSelectControllerType.None, widgets[1].controllerType);
                Assert.True(ReInput.players.GetPlayer(0).controllers.excludeFromControllerAutoAssignment);

                // The keyboard's second Submit leaves slot 2 to a pad; with both slots taken, a Submit changes and throws nothing.
                Submit();
                Assert.Equal(ControllerSelectControllerType.None, widgets[1].controllerType);
                pad = ReInput.controllers.AddJoystick("Pad", Guid.Empty);
                system.controllers.lastActiveController = pad;
                Submit();
                Assert.Equal(ControllerSelectControllerType.Gamepad, widgets[1].controllerType);
                system.controllers.lastActiveController = null;
                Assert.Empty(ExceptionsOf(Submit));
                Assert.Equal(ControllerSelectControllerType.KeyboardAndMouse, widgets[0].controllerType);
            } finally {
                system.SetButton((int)ActionId.SubmitUI, false);
                system.controllers.lastActiveController = null;
                if (pad != null) ReInput.controllers.RemoveJoystick(pad);
                Object.Destroy(root);
                Harness.Frames(1);
            }
        }

        /// <summary>
        /// Title ▸ Co-op opens the controller prompt: with two pads a button on the second gives it to
        /// player 2, Cancel leaves the game solo; with one pad the warning shows until Submit, in the
        /// game's language. A pad plugged in after the first was unplugged has an id of its own and is
        /// given alone. The prompt's back button pressed during its pop-in cancels it for good; pressed
        /// once the prompt has closed, it does nothing.
        /// </summary>
        [Theory]
        [InlineData(2, RewiredConsts.Action.UISubmit, true)]
        [InlineData(2, RewiredConsts.Action.UIExit, false)]
        [InlineData(1, RewiredConsts.Action.UISubmit, false)]
        [InlineData(2, RewiredConsts.Action.UISubmit, true, true)]
        [InlineData(2, RewiredConsts.Action.UISubmit, false, false, true)]
        public void CoopGivesPlayer2ThePadThatPressesAButton(int pads, int actionId, bool joined, bool replugged = false, bool backInPopIn = false)
        {
            Heroes();
            var gameState = Contexts.sharedInstance.gameState;
            GameMode before = gameState.gameMode.value;
            Player system = ReInput.players.GetSystemPlayer();
            Player player2 = ReInput.players.GetPlayer(1);
            bool wasPlaying = player2.isPlaying;
            var joysticks = new List<Joystick>();
            Canvas prompt = Object.FindObjectOfType<ControllerPrompt>().GetComponent<Canvas>();
            TextMeshProUGUI message = Field<TextMeshProUGUI>(prompt.GetComponent<ControllerPrompt>(), "messageBoxText");
            string language = I2.Loc.LocalizationManager.CurrentLanguage;
            GameObject root = FrontEndScenes.Root("GameModeMenu");
            var menu = FrontEndScenes.Add<TitleSceneGameModeMenu>(root);
            FrontEndScenes.Add<EventSystem>(FrontEndScenes.Child(root, "EventSystem"));
            root.SetActive(true);
            bool gameMenuShown = false;
            Button back = ButtonOf(Field<BackButton>(prompt.GetComponent<ControllerPrompt>(), "backButton"));
            try {
                for (int i = 0; i < pads; i++) joysticks.Add(ReInput.controllers.AddJoystick("Pad" + i, Guid.Empty));
                if (replugged) {
                    Joystick unplugged = joysticks[0];
                    ReInput.controllers.RemoveJoystick(unplugged);
                    joysticks.RemoveAt(0);
                    joysticks.Add(ReInput.controllers.AddJoystick("Pad" + pads, Guid.Empty));
                    Assert.Equal(3, joysticks.Select(j => j.id).Append(unplugged.id).Distinct().Count());
                }
                SetState(InputState.UI);
                menu.Initialize(() => gameMenuShown = true);
                menu.Show();
                // As the title menu hands on the UI input: down to Co-op, then submit.
                menu.HandleInput(0, UIInputActions.Down);
                menu.HandleInput(0, UIInputActions.Submit);
                if (backInPopIn) {
                    // The back button, pressed while the prompt pops in.
                    Harness.Frames(5);
                    EventSystem.current.Click(back.gameObject);
                }
                Harness.Frames(30);
                Assert.Equal(!backInPopIn, prompt.enabled);
                // The button is pressed on the last pad.
                system.controllers.lastActiveController = joysticks[pads - 1];
                system.SetButton(actionId, true);
                Harness.Frames(2);
                // The back button, pressed once the prompt has closed, does nothing.
                EventSystem.current.Click(back.gameObject);
                Assert.True(Harness.RunUntil(() => !prompt.enabled, 60));
                Assert.Equal(joined ? new[] { joysticks[1] } : new Joystick[0], player2.controllers.Joysticks);
                Assert.Equal(joined, player2.isPlaying);
                Assert.Equal(joined, gameMenuShown);
                Assert.Equal(joined ? GameMode.TwoPlayer : GameMode.SinglePlayer, gameState.gameMode.value);
                Assert.Equal(InputState.UI, InputCtx.inputState.value);
                if (pads == 1) {
                    // The warning was in English; opened again after the language is changed, as the
                    // language select changes it, it is in that language.
                    Assert.Equal("Co-op needs two controllers. Please connect a second controller.", message.text);
                    system.SetButton(actionId, false);
                    LocalizationHelper.SetLanguage("Japanese");
                    menu.HandleInput(0, UIInputActions.Submit);
                    Harness.Frames(30);
                    system.SetButton(actionId, true);
                    Assert.True(Harness.RunUntil(() => !prompt.enabled, 60));
                    Assert.Equal("協力プレイにはコントローラーが2つ必要です。2つ目のコントローラーを接続してください。", message.text);
                }
            } finally {
                LocalizationHelper.SetLanguage(language);
                system.SetButton(actionId, false);
                system.controllers.lastActiveController = null;
                menu.TearDown();
                foreach (Joystick joystick in joysticks) ReInput.controllers.RemoveJoystick(joystick);
                player2.isPlaying = wasPlaying;
                gameState.ReplaceGameMode(before);
                Object.Destroy(root);
                SetState(InputState.None);
            }
        }

        /// <summary>
        /// The camera follows the lead hero again, as when it spawned: a test that restarted the game
        /// systems leaves the camera without targets, and a touch walks the hero under touch input.
        /// </summary>
        static void FollowLeadHero(GameEntity p1)
        {
            p1.ReplaceCameraFollowTarget(p1.cameraFollowTarget.transform);
            Harness.Frames(1);
        }

        static void Tap(Vector2 screenPoint)
        {
            TouchKit.SetTouch(0, screenPoint, TouchPhase.Began);
            Harness.Frames(1);
            TouchKit.SetTouch(0, screenPoint, TouchPhase.Ended);
            Harness.Frames(1);
        }

        /// <summary>Touches outside World state or on the screen's top bar do not steer.</summary>
        [Theory]
        [InlineData(InputState.Menu, 0.5f)]
        [InlineData(InputState.World, 0.99f)]
        public void TouchesOutsideWorldOrOnTheBarSetNoMoveTarget(InputState state, float heightFraction)
        {
            Heroes();
            try {
                InputCtx.ReplaceInputSystemType(InputSystemType.Touch);
                SetState(state);
                TouchKit.SetTouch(0, new Vector2(Screen.width / 2f, Screen.height * heightFraction), TouchPhase.Began);
                Harness.Frames(1);
                Assert.False(InputCtx.hasInputMoveTarget);
            } finally {
                TouchKit.SetTouch(0, Vector2.zero, TouchPhase.Ended);
                Harness.Frames(1);
                SetState(InputState.None);
                InputCtx.ReplaceInputSystemType(InputSystemType.Console);
                Harness.Frames(1);
            }
        }

        [Fact]
        public void TapOnGroundSetsTheMoveTargetDoubleTapRollsPlayer0AndTapOnAMonsterSelectsIt()
        {
            var (p1, _) = Heroes();
            GameEntity monster = null;
            var ground = new Vector2(Screen.width * 0.25f, Screen.height * 0.5f);
            try {
                InputCtx.ReplaceInputSystemType(InputSystemType.Touch);
                SetState(InputState.World);
                // The touch going down on open ground sets the move target.
                TouchKit.SetTouch(0, ground, TouchPhase.Began);
                Harness.Frames(1);
                Assert.True(InputCtx.hasInputMoveTarget);
                Assert.False(InputCtx.hasInputSelectedGameEntity);
                // The touched point of the ground (z 0), as the start's camera sees it.
                Ray ray = ProCamera2D.Instance.GameCamera.ScreenPointToRay(ground);
                Vector3 touched = ray.GetPoint(-ray.origin.z / ray.direction.z);
                Assert.True(Vector3.Distance(touched, InputCtx.inputMoveTarget.value.position) < 0.01f);
                TouchKit.SetTouch(0, ground, TouchPhase.Ended);
                Harness.Frames(1);

                Tap(ground);
                // The roll state may take the command in the frame it is given.
                Assert.True(p1.hasRollCommand || p1.isRolling);

                // A tap on a monster where the camera shows it selects it, its sound played without an exception.
                Camera camera = ProCamera2D.Instance.GameCamera;
                ray = camera.ScreenPointToRay(new Vector2(Screen.width * 0.75f, Screen.height * 0.5f));
                monster = CombatWorld.SpawnMonster(ray.GetPoint(-ray.origin.z / ray.direction.z));
                List<string> thrown = ExceptionsOf(() => Tap(camera.WorldToScreenPoint(monster.position.value)));
                Assert.Same(monster, InputCtx.inputSelectedGameEntity.value);
                Assert.Empty(thrown);
            } finally {
                monster?.ReplaceDespawnCommand(0f);
                SetState(InputState.None);
                InputCtx.ReplaceInputSystemType(InputSystemType.Console);
                Harness.RunUntil(() => !p1.isRolling, 120);
            }
        }

        /// <summary>Under touch input the start's player tree walks the hero to a tapped point of the ground.</summary>
        [Fact]
        public void ATappedGroundPointBringsTheHeroThere()
        {
            var (p1, p2) = Heroes();
            try {
                InputCtx.ReplaceInputSystemType(InputSystemType.Touch);
                SetState(InputState.World);
                FollowLeadHero(p1);
                // Beside the hero on the screen, out of the skill ring's inner circle, away from its partner
                // (walking into it, the hero's collider would stop the walk).
                Vector2 hero = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(p1.position.value);
                Tap(hero + new Vector2(p1.position.value.x < p2.position.value.x ? -250f : 250f, 0f));
                Vector3 point = InputCtx.inputMoveTarget.value.position;
                Assert.True(Harness.RunUntil(() => !p1.isMoving && Vector3.Distance(point, p1.position.value) < 0.1f, 300), $"at {p1.position.value}, not {point}");
            } finally {
                SetState(InputState.None);
                InputCtx.ReplaceInputSystemType(InputSystemType.Console);
                Harness.Frames(1);
            }
        }

        /// <summary>A hold on player 1 opens the skill ring; sliding out to a side (right, down, left) and letting go casts that side's slot's spell.</summary>
        [Theory]
        [InlineData(1, 1f, 0f)]
        [InlineData(2, 0f, -1f)]
        [InlineData(3, -1f, 0f)]
        public void HoldOnPlayer1OpensTheSkillRingAndASlideCastsThatDirectionsSpell(int slot, float x, float y)
        {
            var (p1, _) = Heroes();
            var gameState = Contexts.sharedInstance.gameState;
            GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
            SpellData spell = SpellDatabase.Instance.entries[0];
            Owner owner = gameState.isPlayer1Cat ? Owner.Cat : Owner.Dog;
            var cast = new List<SpellData>();
            IGroup<CombatEntity> spellCommands = Contexts.sharedInstance.combat.GetGroup(CombatMatcher.SpellCommand);
            GroupChanged<CombatEntity> onCast = (group, e, index, component) => { if (e.source.value == p1) cast.Add(e.spellData.data); };
            // The ring centres on player 1, half its height up, as the start's camera shows it once it has caught up.
            FollowLeadHero(p1);
            Harness.Frames(120);
            Vector2 center = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(p1.position.value + Vector3.up * p1.size.value.y / 2f);
            try {
                gameState.CreateAddSpellCommand(spell, 1);
                Harness.Frames(1);
                // Slots 1 to 3 are the ring's right, bottom and left.
                gameState.CreateEquipSpellCommand(spell, owner, slot);
                InputCtx.ReplaceInputSystemType(InputSystemType.Touch);
                SetState(InputState.World);
                spellCommands.OnEntityAdded += onCast;
                TouchKit.SetTouch(0, center, TouchPhase.Began);
                Assert.True(Harness.RunUntil(() => gui.skillUIShowing, 60));
                Vector2 side = center + new Vector2(x, y) * Screen.width / 4f;
                TouchKit.SetTouch(0, side, TouchPhase.Moved);
                Harness.Frames(1);
                TouchKit.SetTouch(0, side, TouchPhase.Ended);
                Harness.Frames(1);
                Assert.Equal(new[] { spell }, cast);
                Assert.False(gui.skillUIShowing);
            } finally {
                spellCommands.OnEntityAdded -= onCast;
                TouchKit.SetTouch(0, center, TouchPhase.Ended);
                Harness.Frames(1);
                gameState.CreateUnequipSpellCommand(owner, slot);
                gameState.CreateRemoveSpellCommand(spell, 1);
                SetState(InputState.None);
                InputCtx.ReplaceInputSystemType(InputSystemType.Console);
                Harness.Frames(2);
                // The cast spell ends here: in flight, it would land on the next test's monsters.
                Harness.RunUntil(() => Contexts.sharedInstance.combat.GetGroup(CombatMatcher.SpellViewController).count == 0, 60);
            }
        }
    }
}

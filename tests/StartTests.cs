using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void BootGoesFromSplashToTheFirstSceneThroughItsTransition()
        {
            Harness.Boot();

            var framework = Contexts.sharedInstance.framework;
            Assert.IsType<Gardaro.Framework.FileSystem.StandaloneFileSystem>(framework.fileSystemService.value);
            // The services of the boot scene reach the framework through Bootstrap's registration systems.
            Assert.IsType<UnitySceneManagementService>(framework.sceneManagementService.value);
            Assert.IsType<PC2DCameraService>(framework.cameraService.value);
            Assert.IsType<ParticleSystemService>(framework.particleSystemService.value);
            Assert.IsType<UnityTimeService>(framework.timeService.value);
            Assert.IsType<UnityGameObjectPoolService>(framework.gameObjectPoolService.value);
            Assert.True(framework.hasSavedSettings);
            // No language is saved on a first launch, so the splash picks the language select scene.
            Assert.Equal("LanguageSelect", Harness.FirstScene);
        }

        /// <summary>
        /// A gameplay scene on the boot scene's objects alone: the game systems start, the heroes take the
        /// config's unit data with their HUD bars, and a message opens and closes on Submit.
        /// </summary>
        [Fact]
        public void AGameplaySceneRunsOnTheBootScenesConfigGuiAndPools()
        {
            Harness.Boot();
            var errors = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception || type == LogType.Error) errors.Add(message); };
            Application.logMessageReceived += onLog;
            try {
                if (Bootstrap.AreGameSystemsStarted()) Bootstrap.StopGameSystems();
                Bootstrap.StartGameSystems();
                var (p1, p2) = CombatWorld.SpawnHeroes();
                GameConfigData config = Contexts.sharedInstance.config.gameConfig.value;
                Assert.Same(config.catUnitData, p1.unit.data);
                Assert.Same(config.dogUnitData, p2.unit.data);
                Assert.Equal(config.catUnitData.moveSpeed, p1.stats.moveSpeed.Value);
                GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
                Assert.Equal(Utils.GetMaxHealth(p1), gui.hUDController.player1WorldPanel.hpFill.baseValue);

                // As the quests' message action shows it: the UI takes the input until it closes.
                bool closed = false;
                var input = Contexts.sharedInstance.input;
                input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
                gui.ShowMessage(new[] { "Script/UNKNOWN" }, () => {
                    closed = true;
                    input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                });
                Harness.Frames(60);
                Assert.True(gui.panelCollection.message.baseCanvas.enabled);
                Contexts.sharedInstance.gUI.gUIBaseEntity.ReplaceUIInput(0, UIInputActions.Submit);
                Harness.Frames(60);
                Assert.True(closed);
                Assert.False(gui.panelCollection.message.baseCanvas.enabled);
            } finally {
                Application.logMessageReceived -= onLog;
            }
            Assert.Empty(errors);
        }
    }
}

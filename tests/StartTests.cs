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
    }
}

using UnityEngine.SceneManagement;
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
            Assert.True(framework.hasFileSystemService);
            Assert.True(framework.hasSavedSettings);
            // No language is saved on a first launch, so the splash picks the language select scene.
            Assert.Equal("LanguageSelect", SceneManager.GetActiveScene().name);
            Assert.True(framework.sceneTransitionEntity.isTransitionEnterEnded);
        }
    }
}

/*
 * Fades a splash image in, activates the bootstrap object, fades the image out and then issues a
 * scene-change command. Start drives this with DOTween: a 0.5 s fade-in, then bootstrap activation
 * timed with a stopwatch, then a 0.5 s fade-out delayed by whatever is left of 1.5 s.
 * LoadSceneData picks where to go next. It sends the player to language select when the language
 * is unset, to the title on Apple platforms with saved settings, and otherwise to the configured
 * scene. The isLoading flag makes repeat calls do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Stopwatch = System.Diagnostics.Stopwatch;
using CatQuest.Data;

public class SplashScene : MonoBehaviour
{
    [SerializeField] GameObject bootstrapGameObject;
    [SerializeField] SceneData sceneData;
    [SerializeField] CameraTransitionData transitionData;
    [SerializeField] SceneData languageSelectSceneData;
    [SerializeField] Image splashImage;

    /// <summary>
    /// Times bootstrap activation so that time can be taken off the hold before the fade-out.
    /// </summary>
    Stopwatch _stopwatch = new Stopwatch();
    bool isLoading;

    public void LoadSceneData()
    {
        if (!isLoading)
        {
            isLoading = true;
            var framework = Contexts.sharedInstance.framework;

            // Missing saved settings or an empty language string lead to language selection. This
            // check runs before the skip-prologue test, so it wins when both hold.
            if (!framework.hasSavedSettings || string.IsNullOrEmpty(framework.savedSettings.value.language))
            {
                // this is the first time running the game, so we should switch to the language select scene
                Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, languageSelectSceneData,
                    transitionData);
            }
            else if (ShouldSkipPrologue())
            {
                GoToTitle();
            }
            else
            {
                Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData,
                    transitionData);
            }
        }
    }

    void Awake()
    {
        splashImage.SetAlpha(0);
    }

    System.Collections.IEnumerator Splash()
    {
        var resolution = 0.02f;
        var duration = 1.5f;

        yield return null;

        // Fade in the title image and wait before
        var alpha = 0.0f;
        while (alpha <= 1.0f)
        {
            _stopwatch.Start();
            // eat up the time it takes to update the alpha
            splashImage.SetAlpha(alpha);
            _stopwatch.Stop();
            var povSeconds = Mathf.Max(0f, Mathf.Min(resolution - _stopwatch.ElapsedMilliseconds, resolution));
            yield return new WaitForSecondsRealtime(povSeconds);
            alpha += resolution;
        }

        _stopwatch.Start();
        // Show boostrap
        bootstrapGameObject.SetActive(true);
        _stopwatch.Stop();

        var bootstrapUpdateDelta = Mathf.Max(0f, Mathf.Min(duration - _stopwatch.ElapsedMilliseconds, duration));
        yield return new WaitForSecondsRealtime(bootstrapUpdateDelta);

        // Fade out the splash image
        alpha = 1.0f;
        while (alpha >= 0.0f)
        {
            _stopwatch.Start();
            // eat up the time it takes to update the alpha
            splashImage.SetAlpha(alpha);
            _stopwatch.Stop();
            var splashDeltaU = Mathf.Max(0f, Mathf.Min(resolution - _stopwatch.ElapsedMilliseconds, resolution));
            yield return new WaitForSecondsRealtime(splashDeltaU);
            alpha -= resolution;
        }

        OnSplashImageFadedOut();
    }


    void Start()
    {
        splashImage.DOFade(1, 0.5f).SetEase(DOTweenExtensions.CubicBezier(0, 0, 0.6f, 1)).OnComplete(() =>
        {
            _stopwatch.Start();
            bootstrapGameObject.SetActive(true);
            _stopwatch.Stop();

            // Holds the image for 1.5 s minus the time bootstrap activation took, clamped to
            // 0–1.5. If activation takes 0.4 s, the fade-out starts after 1.1 s; if it takes over
            // 1.5 s, the fade-out starts at once.
            var illuminationThreshold =
                Mathf.Max(0f, Mathf.Min(1.5f - (float) _stopwatch.Elapsed.TotalSeconds, 1.5f));
            splashImage
                .DOFade(0, 0.5f)
                .SetEase(DOTweenExtensions.CubicBezier(0, 0, 1, 1))
                .SetDelay(illuminationThreshold)
                .OnComplete(OnSplashImageFadedOut);
        });
    }

    void OnSplashImageFadedOut()
    {
        LoadSceneData();
    }
    
    bool ShouldSkipPrologue()
    {
        var platform = Contexts.sharedInstance.config.platform.value;
        // Only iOS, tvOS and macOS can skip the prologue, and only when the saved-settings file
        // exists.
        bool platformSupportsSkipPrologue = platform == Platform.iOS || platform == Platform.tvOS || platform == Platform.MacOS;
        var savedSettingsFileExists = Contexts.sharedInstance.framework.fileSystemService.value.Exists(Constants.Paths.SavedSettings);
        return platformSupportsSkipPrologue && savedSettingsFileExists;
    }

    void GoToTitle()
    {
        // The title scene and its transition come from the game config, not from this component's
        // serialized fields.
        Contexts.sharedInstance.framework
            .CreateSceneCommand(SceneCommand.Change, Contexts.sharedInstance.config.gameConfig.value.scenes.title,
                Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.returnToTitle);
    }
}

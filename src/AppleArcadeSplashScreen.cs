/*
 * Plays a full-screen splash video picked to fit the camera's aspect ratio and screen width, then
 * loads the "Bootstrap" scene. Start sets up the player, registers the end-of-video handler and
 * begins asynchronous preparation. Playback starts only from the prepare callback. Once saved
 * settings exist, any key or controller button runs a half-second fade to black on unscaled time,
 * and the same scene loads when that fade completes.
 */
using DG.Tweening;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using Rewired;

public class AppleArcadeSplashScreen : MonoBehaviour
{
    [SerializeField] Camera camera;
    [SerializeField] VideoPlayer videoPlayer;
    [SerializeField] Image blackImage;

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        videoPlayer.playOnAwake = false;
        videoPlayer.renderMode = VideoRenderMode.CameraFarPlane;
        videoPlayer.isLooping = false;
        videoPlayer.loopPointReached += VideoPlayer_LoopPointReached;
        videoPlayer.url = GetVideoClipURL();

        videoPlayer.prepareCompleted += VideoPlayer_PrepareCompleted;
        // Preparation is asynchronous, so Play waits for VideoPlayer_PrepareCompleted instead of
        // being called here.
        videoPlayer.Prepare();

        blackImage.SetAlpha(0);
    }

    void VideoPlayer_PrepareCompleted(VideoPlayer source)
    {
        videoPlayer.prepareCompleted -= VideoPlayer_PrepareCompleted;
        videoPlayer.Play();
    }

    void VideoPlayer_LoopPointReached (VideoPlayer source)
    {
        videoPlayer.loopPointReached -= VideoPlayer_LoopPointReached;
        videoPlayer.Stop();
        SceneManager.LoadScene("Bootstrap");
    }

    void Update()
    {
        if (CanSkip())
        {
            if (Input.anyKeyDown || ReInput.controllers.GetAnyButtonDown())
            {
                FadeToBlack();
            }
        }
    }

    void FadeToBlack()
    {
        // Removing the end handler stops the video's natural end during the fade from loading the
        // scene a second time.
        videoPlayer.loopPointReached -= VideoPlayer_LoopPointReached;
        blackImage.DOFade(1, 0.5f).SetEase(DOTweenExtensions.CubicBezier(0, 0, 1, 1)).SetUpdate(true)
            .OnComplete(() =>
            {
                videoPlayer.Stop();
                SceneManager.LoadScene("Bootstrap");
            });
    }

    void OnDestroy()
    {
        videoPlayer.Stop();
    }

    string GetVideoClipURL()
    {
        var path = Path.Combine(Application.streamingAssetsPath, "AppleArcadeSplash");
        var aspect = camera.aspect;

        string videoFileName;
        // Thresholds are tested from widest down and the first match wins. For example, 1920x1080
        // gives about 1.78, which fails 2.1, passes 1.7 and then picks a file by width. Below 1.3
        // the 1920 16:9 file is used.
        if (aspect >= 2.1f)
        {
            videoFileName = "19.5x9_Landscape.mp4";
        }
        else if (aspect >= 1.7)
        {
            videoFileName = "16x9_Landscape_1920.mp4";
            // Display widths of 5120 and up use the 5120 file, 3840–5119 the 4096 file, and
            // 2208–3839 the 2560 file. Narrower displays keep the 1920 default.
            if (Screen.currentResolution.width >= 5120)
            {
                videoFileName = "16x9_Landscape_5120.mp4";
            }
            else if (Screen.currentResolution.width >= 3840)
            {
                videoFileName = "16x9_Landscape_4096.mp4";
            }
            else if (Screen.currentResolution.width >= 2208)
            {
                videoFileName = "16x9_Landscape_2560.mp4";
            }
        }
        else if (aspect >= 1.6f)
        {
            videoFileName = "16x10_Landscape_1440.mp4";
            if (Screen.currentResolution.width >= 2304)
            {
                videoFileName = "16x10_Landscape_2880.mp4";
            }
        }
        else if (aspect >= 1.4f)
        {
            videoFileName = "4.3x3_Landscape.mp4";
        }
        else if (aspect >= 1.3f)
        {
            videoFileName = "4x3_Landscape.mp4";
        }
        else
        {
            videoFileName = "16x9_Landscape_1920.mp4";
        }

        return Path.Combine(path, videoFileName);
    }


    /// <summary>
    /// Without the saved-settings file no input can skip, so the whole video plays.
    /// </summary>
    bool CanSkip()
    {
        return Contexts.sharedInstance.framework.fileSystemService.value.Exists(Constants.Paths.SavedSettings);
    }
}

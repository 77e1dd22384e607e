/*
 * Runs the boot-time scene transition. Start shows a pulsing loading icon and fades the transition
 * canvas in, then loads the Bootstrap scene additively with activation held back. Once the load
 * reaches 0.9, the point at which Unity pauses a held load, the canvas fades out. The fade's
 * completion callback lets the scene activate, and fading to zero also hides the canvas and stops
 * the icon.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using CatQuest.Data;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
    [SerializeField]
    private PanelSystemData panelSystemData;

    [SerializeField]
    private CameraTransitionData cameraTransitionData;

    [SerializeField]
    private CanvasGroup transitionCanvas;

    [SerializeField]
    private Image transitionImage;

    [SerializeField]
    private Image loadingIcon;

    void Start()
    {
        ShowLoadingAnimation(cameraTransitionData.color);

        DoFade(cameraTransitionData.color, 0, 1, cameraTransitionData.duration, () => {
            StartCoroutine(LoadBootstrap() );
        });
    }

    IEnumerator LoadBootstrap() {
        AsyncOperation loadAsyncOperation = SceneManager.LoadSceneAsync("Bootstrap", LoadSceneMode.Additive);

        loadAsyncOperation.allowSceneActivation = false;

        // With allowSceneActivation false, progress stops at 0.9, so this loop ends there rather
        // than waiting for isDone.
        while (loadAsyncOperation.progress < 0.9f)
        {
            yield return null;
        }

        DoFade(cameraTransitionData.color, 1, 0, cameraTransitionData.duration, () => {
            loadAsyncOperation.allowSceneActivation = true;
        });

        while (!loadAsyncOperation.isDone)
        {
            yield return null;
        }
        yield return null;
    }

    public void DoFade(Color color, float from, float to, float duration, System.Action done = null)
    {
        // Killing running tweens first keeps an earlier fade from fighting this one over the
        // canvas alpha.
        transitionCanvas.DOKill();
        transitionCanvas.alpha = from;
        transitionImage.color = color;

        // SetUpdate(true) runs the tween on unscaled time, so it proceeds even when Time.timeScale
        // is zero.
        transitionCanvas.DOFade(to, duration).SetUpdate(true).OnComplete(() =>
        {
            if (done != null)
            {
                done();
            }

            // hide canvas once faded off
            if (to <= 0)
            {
                transitionCanvas.gameObject.SetActive(false);
                HideLoadingAnimation();
            }
        });
    }

    public void ShowLoadingAnimation(Color bgColor)
    {
        loadingIcon.gameObject.SetActive(true);        
        loadingIcon.transform.DOKill();
        // Yoyo with -1 loops pulses the icon toward loadingIconUpScale and back until
        // HideLoadingAnimation kills the tween and resets the scale to one.
        loadingIcon.transform.DOScale(panelSystemData.loadingIconUpScale, panelSystemData.loadingIconExpansionDuration).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetEase(panelSystemData.loadingIconEaseType);
    }

    public void HideLoadingAnimation()
    {
        loadingIcon.transform.DOKill();
        loadingIcon.transform.localScale = Vector3.one;
    }
}

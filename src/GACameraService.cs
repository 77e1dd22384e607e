/*
 * Drives a full-screen fade overlay and a pulsing loading icon with DOTween. TransitionExit fades
 * the overlay in to opaque black and starts the icon pulse; TransitionEnter fades it out again.
 * Both go through DoFade, which replaces any running fade on the canvas and tweens its alpha on
 * unscaled time. When that fade completes, DoFade runs the caller's action and, for a fade to
 * zero, hides the overlay and stops the pulse. At startup Awake runs an exit fade, which also
 * enables the loading animation for later Show and Hide calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class GACameraService : MonoBehaviour
{
    public CanvasGroup transitionCanvas;
    public Image transitionImage;
    public Image loadingIcon;

    Action callback;

    /// <summary>
    /// Only TransitionExit sets this; while it is false, ShowLoadingAnimation hides the icon and
    /// HideLoadingAnimation does nothing.
    /// </summary>
    bool isLoadingAnimationEnabled;

    private void Awake()
    {
        transitionCanvas.gameObject.SetActive(false);
        TransitionExit(callback);
    }

    #region Fader
    public void TransitionExit(Action done)
    {
        Debug.Log("[GA_DEBUG]:GACameraService.TransitionExit()");

        // Stops coroutines on this component before the new fade starts.
        StopAllCoroutines();
        transitionCanvas.gameObject.SetActive(true);

        isLoadingAnimationEnabled = true;
        ShowLoadingAnimation(Color.black);

        // Goes from alpha 0 to 1 over one second, so the overlay becomes opaque and done runs once
        // the screen is fully covered.
        DoFade(Color.black, 0f, 1f, 1f, done);
    }

    public void TransitionEnter(Action done)
    {
        Debug.Log("[GA_DEBUG]:GACameraService.TransitionEnter()");

        StopAllCoroutines();
        transitionCanvas.gameObject.SetActive(true);
        // Goes from 1 to 0; once the overlay is transparent, DoFade deactivates it and resets the
        // icon.
        DoFade(Color.black, 1f, 0f, 1f, done);
    }

    IEnumerator _Fade(Color color, float from, float to, float duration, Action done)
    {
        Debug.Log("[GA_DEBUG]:GACameraService._Fade()");

        float elapsed = 0f;
        transitionImage.color = color;
        while (elapsed < duration)
        {
            float t = elapsed / duration;
            transitionCanvas.alpha = Mathf.Lerp(from, to, t);
            elapsed += Time.deltaTime;
            yield return null;
        }
        transitionCanvas.alpha = to;

        if (done != null)
            done();

        if (to <= 0f)
        {
            transitionCanvas.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Scale in & out loading Animation
    IEnumerator _AnimateLoad()
    {
        Debug.Log("[GA_DEBUG]:GACameraService._AnimateLoad()");

        var data = Contexts.sharedInstance.config.gameConfig.value.panelSystemData;
        loadingIcon.transform.localScale = Vector3.one;

        float iconElapsed = 0f;
        while (transitionCanvas.gameObject.activeSelf)
        {
            if (iconElapsed < data.loadingIconExpansionDuration)
            {
                loadingIcon.transform.localScale = Vector3.one * Mathf.Lerp(1.0f, data.loadingIconUpScale, iconElapsed / data.loadingIconExpansionDuration);
            }
            else if (iconElapsed < data.loadingIconExpansionDuration * 2)
            {
                loadingIcon.transform.localScale = Vector3.one * Mathf.Lerp(data.loadingIconUpScale, 1.0f, (iconElapsed - data.loadingIconExpansionDuration) / data.loadingIconExpansionDuration);
            }
            else
            {
                iconElapsed = 0;
            }

            iconElapsed += Time.deltaTime;
            yield return null;
        }
    }
    #endregion

    private void OnTransitionEnded()
    {
        Debug.Log("[GA_DEBUG]:GACameraService.OnTransitionEnded()");

        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    public void ShowLoadingAnimation(Color bgColor)
    {
        Debug.Log("[GA_DEBUG]:GACameraService.ShowLoadingAnimation()");

        if (isLoadingAnimationEnabled == false)
            loadingIcon.gameObject.SetActive(false);
        else
        {
            // Prevent animation being played incase HideLoadingAnimation() hasn't been called since the last ShowLoadingAnimation.
            loadingIcon.gameObject.SetActive(true);

            DG.Tweening.ShortcutExtensions.DOKill(loadingIcon.transform, false);
            // Scales the icon to 1.2 and back, 0.5 s each way, looping forever and independent of
            // Time.timeScale.
            DG.Tweening.ShortcutExtensions.DOScale(loadingIcon.transform, 1.2f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }

    public void HideLoadingAnimation()
    {
        Debug.Log("[GA_DEBUG]:GACameraService.HideLoadingAnimation()");

        if (isLoadingAnimationEnabled == false)
            return;

        // Resets the icon's scale to 1 but leaves it active.
        DG.Tweening.ShortcutExtensions.DOKill(loadingIcon.transform, false);
        loadingIcon.transform.localScale = Vector3.one;
    }

    public void DoFade(Color color, float from, float to, float duration, Action done)
    {
        Debug.Log("[GA_DEBUG]:GACameraService.DoFade()");

        // kill any existing fade tweens to determine which effect takes priority (ex: new screen enter fade takes priority over the previous screens exit fade)
        DOTween.Kill(transitionCanvas);

        // Alpha jumps straight to the start value, whatever a previous fade had reached.
        transitionCanvas.alpha = from;
        transitionImage.color = color;
        // SetUpdate(true) keeps the fade running while the game is time-scaled or paused; a fade
        // killed by a later DoFade never reaches OnComplete, so its done action is skipped.
        DG.Tweening.ShortcutExtensions46.DOFade(transitionCanvas, to, duration).SetUpdate<Tweener>(true).OnComplete(() =>
        {
            if (done != null)
                done();

            if (to <= 0f)
            {
                transitionCanvas.gameObject.SetActive(false);
                HideLoadingAnimation();
            }
        });
    }
}

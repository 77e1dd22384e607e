/*
 * Runs one looping back-and-forth tween on a RectTransform, chosen in the inspector: a scale pulse
 * or a bob along X or Y. Awake caches the starting position and scale. StartAnimation resets to
 * those cached values before each new loop, so restarts do not drift. EndAnimation only stops the
 * tweens, and ReturnNativeScale restores the cached scale.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class StaticAnimation : MonoBehaviour
{
    enum StaticAnimationType
    {
        None,
        Scale,
        TranslateY,
        TranslateX
    }

    /// <summary>
    /// When true, tweens ignore Time.timeScale and keep moving while the game is paused.
    /// </summary>
    [SerializeField]
    private bool IsIndependentUpdate = true;

    private Vector2 cachedAnchoredPosition;

    private Vector3 cachedScale;

    private RectTransform rect;

    [SerializeField]
    private StaticAnimationType type;

    /// <summary>
    /// Target of the tween: a uniform scale factor, or an absolute anchored X or Y position, not an
    /// offset.
    /// </summary>
    [SerializeField]
    private float value;

    /// <summary>
    /// Used as the tween duration in seconds for one leg of the loop.
    /// </summary>
    [SerializeField]
    private float animationSpeed;

    void Awake()
    {
        this.rect = GetComponent<RectTransform>();
        cachedAnchoredPosition = rect.anchoredPosition;
        cachedScale = rect.localScale;
    }

    public void StartAnimation()
    {
        // Kills any running tween first so a restart does not stack loops on the same transform.
        rect.DOKill();

        switch (type)
        {
            case StaticAnimationType.Scale:
                rect.localScale = cachedScale;
                // Loops -1 repeats forever; Yoyo goes from the cached scale to value and back.
                rect.DOScale(value, animationSpeed).SetLoops(-1, LoopType.Yoyo)
                    .SetUpdate(IsIndependentUpdate);
                break;
            case StaticAnimationType.TranslateY:
                rect.anchoredPosition = cachedAnchoredPosition;
                rect.DOAnchorPosY(value, animationSpeed).SetLoops(-1, LoopType.Yoyo)
                    .SetUpdate(IsIndependentUpdate);
                break;
            case StaticAnimationType.TranslateX:
                rect.anchoredPosition = cachedAnchoredPosition;
                rect.DOAnchorPosX(value, animationSpeed).SetLoops(-1, LoopType.Yoyo)
                    .SetUpdate(IsIndependentUpdate);
                break;
        }
    }

    public void EndAnimation()
    {
        rect.DOKill();
    }

    /// <summary>
    /// The rect check covers calls made before Awake has run.
    /// </summary>
    public void ReturnNativeScale()
    {
        if (rect != null)
        {
            rect.localScale = cachedScale;
        }
    }
}

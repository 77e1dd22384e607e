using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A sprite over the whole screen that fades in and slowly scales while shown.
/// </summary>
public class FullscreenImagePanel : MonoBehaviour
{
    [SerializeField] Image image;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] float fadeTime = 0.5f;

    public void Initialize()
    {
        canvasGroup.alpha = 0f;
        gameObject.SetActive(false);
    }

    public void TearDown()
    {
        canvasGroup.DOKill();
        image.transform.DOKill();
        gameObject.SetActive(false);
    }

    public void SetData(Sprite sprite)
    {
        image.sprite = sprite;
    }

    /// <summary>
    /// Fades in and scales the image from 1 to scale over duration.
    /// </summary>
    public void Show(float scale, float duration, Ease ease)
    {
        gameObject.SetActive(true);
        canvasGroup.DOKill();
        canvasGroup.DOFade(1f, fadeTime);
        image.transform.DOKill();
        image.transform.localScale = Vector3.one;
        image.transform.DOScale(scale, duration).SetEase(ease);
    }

    /// <summary>
    /// Deactivated once faded out.
    /// </summary>
    public void Hide()
    {
        canvasGroup.DOKill();
        canvasGroup.DOFade(0f, fadeTime).OnComplete(() => gameObject.SetActive(false));
    }
}

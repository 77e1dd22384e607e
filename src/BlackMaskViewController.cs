using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen black image over the panels: dims the screen, blacks it out, or clears it.
/// </summary>
public class BlackMaskViewController : MonoBehaviour
{
    public Image image;
    [SerializeField] float dimAlpha = 0.5f;
    [SerializeField] float fadeDuration = 0.5f;

    /// <summary>
    /// Dims the screen to dimAlpha.
    /// </summary>
    public void FadeIn()
    {
        FadeTo(dimAlpha);
    }

    public void FadeInFull()
    {
        FadeTo(1f);
    }

    /// <summary>
    /// The mask is deactivated once clear.
    /// </summary>
    public void FadeOut()
    {
        image.DOKill();
        image.DOFade(0f, fadeDuration).SetUpdate(true).OnComplete(() => gameObject.SetActive(false));
    }

    void FadeTo(float alpha)
    {
        gameObject.SetActive(true);
        image.DOKill();
        image.DOFade(alpha, fadeDuration).SetUpdate(true);
    }
}

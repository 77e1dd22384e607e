/*
 * Fades a splash image in over 0.35 s, holds it for 1.5 s and fades it out over 0.25 s, then loads
 * the "Bootstrap" scene. The whole sequence takes 2.1 s. The image starts at alpha 0, so nothing
 * shows before the fade-in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GardaroSplashScreen : MonoBehaviour
{
    [SerializeField] Camera camera;
    [SerializeField] Image splashImage;

    void Start()
    {
        splashImage.SetAlpha(0);
        DOTween
            .Sequence()
                .Append(
                    splashImage.DOFade(1, 0.35f)
                        .SetEase(DOTweenExtensions.CubicBezier(0, 0, 0.6f, 1))
                    )
                .AppendInterval(1.5f)
                .Append(
                    splashImage.DOFade(0, 0.25f)
                        .SetEase(DOTweenExtensions.CubicBezier(0, 0, 1, 1))
                ).OnComplete(OnSplashImageFadedOut);
    }

    void OnSplashImageFadedOut()
    {
        SceneManager.LoadScene("Bootstrap");
    }
}

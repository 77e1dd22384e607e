/*
 * Fades every sprite under the configured containers, inactive ones included, by tweening one
 * shared alpha and copying it to each sprite on every tween update.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SunrayFader: MonoBehaviour
{
    List<SpriteRenderer> sunrays = new List<SpriteRenderer>();
    [SerializeField] Transform[] sunrayContainers;

    float alpha = 1.0f;

    void Awake()
    {
        sunrays.Clear();
        foreach (var container in sunrayContainers)
        {
            sunrays.AddRange(container.GetComponentsInChildren<SpriteRenderer>(true));
        }
    }

    public void FadeIn(Ease ease, float duration)
    {
        // SetUpdate(true) makes the tween ignore time scale, so fades still progress when time is
        // scaled to zero.
        DOTween.To(() => alpha, f => alpha = f, 1f, duration).SetEase(ease).SetUpdate(true).OnUpdate(DOTweenUpdate);
    }

    public void FadeOut(Ease ease, float duration)
    {
        DOTween.To(() => alpha, f => alpha = f, 0f, duration).SetEase(ease).SetUpdate(true).OnUpdate(DOTweenUpdate);
    }

    void DOTweenUpdate()
    {
        foreach (var sr in sunrays)
        {
            sr.SetAlpha(alpha);
        }
    }
}

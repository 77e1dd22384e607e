/*
 * Collects the sprite renderers of every MinimapFader in the scene once at Awake and fades them
 * all together by tweening one shared alpha. FadeIn and FadeOut tween that alpha toward 1 or 0.
 * Each tween step pushes a black color carrying the current alpha to every renderer, and switches
 * the renderers off while alpha is zero.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class MinimapFaderManager : MonoBehaviour
{
    private List<SpriteRenderer> spriteRenderers;
    private Color color = Color.black;
    private float alpha = 1f;

    private void Awake()
    {
        var faders = FindObjectsOfType<MinimapFader>();
        // The capacity is only a starting size; AddRange grows the list if the faders hold more
        // renderers.
        var list = new List<SpriteRenderer>(Mathf.RoundToInt(faders.Length * 1.3f));
        
        for (int i = 0; i < faders.Length; i++)
        {
            list.AddRange(faders[i].spriteRenderers);
        }

        spriteRenderers = list;

        color.a = alpha;
    }

    public void EnableAll()
    {
        int count = spriteRenderers.Count;
        for (int i = 0; i < count; i++)
        {
            spriteRenderers[i].enabled = true;
        }
    }

    public void DisableAll()
    {
        int count = spriteRenderers.Count;
        for (int i = 0; i < count; i++)
        {
            spriteRenderers[i].enabled = false;
        }
    }

    public void FadeIn(Ease ease, float duration)
    {
        // Killing tweens targeted at this object keeps a new fade from running alongside an older
        // one.
        DOTween.Kill(this);
        // SetUpdate(true) runs the tween on unscaled time, so fades go on while Time.timeScale is
        // 0.
        DOTween.To(() => { return alpha; }, f => alpha = f, 1f, duration)
            .OnUpdate(DOTweenUpdate)
            .SetEase(ease)
            .SetUpdate(true)
            .SetTarget(this);
    }

    public void FadeOut(Ease ease, float duration)
    {
        DOTween.Kill(this);
        DOTween.To(() => { return alpha; }, f => alpha = f, 0f, duration)
            .OnUpdate(DOTweenUpdate)
            .SetEase(ease)
            .SetUpdate(true)
            .SetTarget(this);
    }

    private void DOTweenUpdate()
    {
        color.a = alpha;

        bool enabled = alpha > 0f;

        var len = spriteRenderers.Count;
        for (int i = 0; i < len; i++)
        {
            var spriteRenderer = spriteRenderers[i];
            spriteRenderer.color = color;
            spriteRenderer.enabled = enabled;
        }
    }



}

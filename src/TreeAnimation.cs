/*
 * Plays a tree's animation only while its renderer is visible: visibility changes toggle this
 * component, enabling starts playback after a random delay of up to half a second, and disabling
 * stops it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animation))]
public class TreeAnimation : MonoBehaviour
{
    [SerializeField] Animation animation;
    [SerializeField] RendererVisibility rendererVisibility;

    void Awake()
    {
        animation.cullingType = AnimationCullingType.BasedOnRenderers;
        rendererVisibility.OnVisibilityChanged.AddListener(rendererVisibility_OnVisibilityChanged);
    }

    void rendererVisibility_OnVisibilityChanged(bool visible)
    {
        this.enabled = visible;
    }
    
    void OnEnable()
    {
        animation.enabled = true;
        StartCoroutine(StartAnimation());
    }

    void OnDisable()
    {
        animation.Stop();
        animation.enabled = false;
    }

    IEnumerator StartAnimation()
    {
        // Random delay so trees enabled together do not start in step.
        var delay = UnityEngine.Random.Range(0.0f, 0.5f);
        yield return new WaitForSeconds(delay);
        animation.Play(PlayMode.StopAll);   
    }
}

/*
 * On each enable, waits a random fraction of the clip length and then plays the Animation, so
 * copies of the same clip start out of step. Disabling stops and disables the Animation.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class RandomizeAnimationStartTime : MonoBehaviour
{
    [SerializeField]
    private float randomizeFrom;
    [SerializeField]
    private float randomizeTo = 1;
    private Animation animation;

    private void Awake()
    {
        animation = GetComponent<Animation>();
    }

    private void OnEnable()
    {
        animation.enabled = true;
        StartCoroutine(StartAnimation());
    }

    private void OnDisable()
    {
        animation.Stop();
        animation.enabled = false;
    }

    private IEnumerator StartAnimation()
    {
        // With a 2 s clip and the default range of 0 to 1, the delay falls between 0 and 2 s.
        float delay = animation.clip.length * Random.Range(randomizeFrom, randomizeTo);
        yield return new WaitForSeconds(delay);
        animation.Play(PlayMode.StopAll);
    }
}

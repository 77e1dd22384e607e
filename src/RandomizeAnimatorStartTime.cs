/*
 * On enable, restarts the Animator's current layer-0 state at a random normalized time; for
 * example, 0.5 starts it halfway through its cycle.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RandomizeAnimatorStartTime : MonoBehaviour
{
    [SerializeField]
    private float randomizeFrom;
    [SerializeField]
    private float randomizeTo = 1;

    private void OnEnable()
    {
        Animator animator = GetComponent<Animator>();
        animator.Play(animator.GetCurrentAnimatorStateInfo(0).shortNameHash, -1, Random.Range(randomizeFrom, randomizeTo));
    }
}

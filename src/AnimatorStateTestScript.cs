/*
 * Drives an Animator by hand. SetState hashes a state name and plays it on layer 0 only if that
 * layer has the state. The other methods flip keepAnimatorControllerStateOnDisable, the animator's
 * enabled flag or the GameObject's active flag.
 */
using UnityEngine;

public class AnimatorStateTestScript : MonoBehaviour
{
    [SerializeField] public Animator animator;

    private void SetState(string stateName)
    {
        int animHash = Animator.StringToHash(stateName);

        if (animator.HasState(0, animHash))
        {
            animator.Play(animHash, 0);
        }
    }

    private void Attack()
    {
        SetState("Attack");
    }

    private void ToggleKeepAnimatorState()
    {
        animator.keepAnimatorControllerStateOnDisable = !animator.keepAnimatorControllerStateOnDisable;
    }

    private void Disable()
    {
        animator.enabled = false;
    }

    private void Enable()
    {
        animator.enabled = true;
    }

    private void DisableGameObject()
    {
        gameObject.SetActive(false);
    }

    private void EnableGameObject()
    {
        gameObject.SetActive(true);
    }
}

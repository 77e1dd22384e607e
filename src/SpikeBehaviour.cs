/*
 * Pooled spike visual whose animator jumps straight to the on or off state; the animator runs only
 * while the instance is out of the pool.
 */
using UnityEngine;
using Gardaro.Core;

public class SpikeBehaviour : PoolableMonoBehaviour
{
    /// <summary>
    /// State hashes are computed once and shared by every instance.
    /// </summary>
    static int onHash = Animator.StringToHash("cave_trap_spike_on");
    static int offHash = Animator.StringToHash("cave_trap_spike_off");
    public Animator animator;
    public SpriteRenderer sprite;

    public void OnSpike()
    {
        animator.Play(onHash);
    }

    public void OffSpike()
    {
        animator.Play(offHash);
    }

    protected internal override void OnCreateInstance()
    {
        animator.enabled = false;
    }

    protected internal override void OnGetInstance()
    {
        animator.enabled = true;
    }

    protected internal override void OnReturnInstance()
    {
        animator.enabled = false;
    }
}

/*
 * Turret view whose Animator runs only while the pooled object is in use: Awake caches the
 * Animator, creation and return disable it, and taking an instance enables it.
 */
using UnityEngine;
using Gardaro.Core;

public class TurretViewController : PoolableMonoBehaviour
{
    public Transform projectileLaunchPoint;
    public UnityEngine.Rendering.SortingGroup sortingGroup;
    public RendererVisibility rendererVisibility;

    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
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

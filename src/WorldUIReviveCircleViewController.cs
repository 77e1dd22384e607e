/*
 * Shows a revive circle at an entity. `Initialize` plays the in or out clip depending on the
 * friendly-revive flag and grows the circle from scale 0 to 1. The get hook resets the scale to
 * zero, so every expansion starts from nothing. Each `Execute` swaps the clip when the flag
 * changes, spins the circle while the flag is set and follows the target. `TearDown` shrinks the
 * circle to zero and then calls `Destroy`.
 */
using UnityEngine;
using DG.Tweening;
using Gardaro.Core;

[RequireComponent(typeof(Animation))]
public class WorldUIReviveCircleViewController : PoolableMonoBehaviour
{
    [SerializeField] Animation animation;
    [SerializeField] AnimationClip reviveCircleIn;
    [SerializeField] AnimationClip reviveCircleOut;

    [SerializeField] float rotationSpeed;
    [SerializeField] float expansionDuration;
    [SerializeField] Ease expansionEasing;
    [SerializeField] float contractionDuration;
    [SerializeField] Ease contractionEasing;

    /// <summary>
    /// Caches the flag's last value, so `Execute` can tell when it changes.
    /// </summary>
    private bool inEffect;

    private GameEntity target;

    protected internal override void OnCreateInstance()
    {
        animation.Stop();
        animation.enabled = false;
    }

    protected internal override void OnGetInstance()
    {
        animation.enabled = true;
        animation.Stop();
        transform.localScale = Vector3.zero;
    }

    protected internal override void OnReturnInstance()
    {
        animation.Stop();
        animation.enabled = false;
    }

    public void Initialize(GameEntity entity)
    {
        target = entity;
        var position = entity.position.value;

        inEffect = Contexts.sharedInstance.gameState.isFriendlyReviveEffect;
        if (inEffect)
        {
            animation.AddClip(reviveCircleIn, reviveCircleIn.name);
            animation.Play(reviveCircleIn.name);
        }
        else
        {
            animation.AddClip(reviveCircleOut, reviveCircleOut.name);
            animation.Play(reviveCircleOut.name);
        }

        transform.position = position;
        transform.DOScale(1f, expansionDuration)
            .SetEase(expansionEasing);
    }

    public void TearDown()
    {
        // `Destroy` runs only after the shrink tween completes.
        transform.DOScale(0f, contractionDuration)
            .SetEase(contractionEasing)
            .OnComplete(Destroy);
    }

    public void Execute()
    {
        // The clip is replayed only when the flag flips, not every call, so a playing clip is
        // never restarted.
        if (inEffect != Contexts.sharedInstance.gameState.isFriendlyReviveEffect)
        {
            inEffect = Contexts.sharedInstance.gameState.isFriendlyReviveEffect;
            if (inEffect)
            {
                animation.AddClip(reviveCircleIn, reviveCircleIn.name);
                animation.Play(reviveCircleIn.name);
            }
            else
            {
                animation.AddClip(reviveCircleOut, reviveCircleOut.name);
                animation.Play(reviveCircleOut.name);
            }
        }

        if (inEffect)
        {
            // Spins about Z at `rotationSpeed` degrees per second, independent of frame rate.
            transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
        }
        transform.position = target.position.value;
    }
}

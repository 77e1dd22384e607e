/*
 * Wobbles the target's scale when something enters the trigger and plays a rustle sound: it
 * stretches wide, then tall, then returns, 0.3 seconds in all.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;
using CatQuest.Data;

[RequireComponent(typeof(EdgeCollider2D))]
public class TreeShakeTrigger : MonoBehaviour
{
    [SerializeField] Transform target;
    [SerializeField] SoundData rustleSFX;

    EdgeCollider2D edgeCollider;

    Vector3 cachedScale;

    void Awake()
    {
        cachedScale = target.localScale;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Stops tweens on the target before the new shake; the sequence's kill callback restores
        // the scale cached in Awake.
        target.DOKill(false);

        var sx = new Vector3(cachedScale.x * 1.05f, cachedScale.y * 0.95f, cachedScale.z);   // stretch to x
        var sy = new Vector3(cachedScale.x * 0.95f, cachedScale.y * 1.05f, cachedScale.z);   // stretch to y

        DOTween.Sequence()
            .Append(target.DOScale(sx, 0.1f))
            .Append(target.DOScale(sy, 0.1f))
            .Append(target.DOScale(cachedScale, 0.1f))
            .OnKill(ResetScale);

        Contexts.sharedInstance.audio.CreateSFX(rustleSFX);
    }

    void ResetScale()
    {
        target.localScale = cachedScale;
    }
}

/*
 * Shows revive progress beside an entity. `Initialize` subscribes to revive-count changes and
 * removal, and each count fills the bar to count over the required count. `Execute` follows the
 * entity and moves the container to the side it faces. `TearDown` unsubscribes at once for a
 * killed entity; otherwise it fades out first, then `CleanUp` unsubscribes and calls `Destroy`.
 */
using UnityEngine;
using Gardaro.Core;
using DG.Tweening;

public class WorldUIReviveBarViewController : PoolableMonoBehaviour, IReviveCountListener, IReviveCountRemovedListener
{
    [SerializeField] float leftOffset;
    [SerializeField] float rightOffset;
    [SerializeField] GameObject container;
    [SerializeField] ProgressBar progressBar;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] float fadeOutDuration;
    [SerializeField] float fadeOutDelay;

    private GameEntity e;

    protected internal override void OnCreateInstance()
    {
    }

    protected internal override void OnGetInstance()
    {
        progressBar.SetProgress(0, false);
        canvasGroup.alpha = 1;
    }

    protected internal override void OnReturnInstance()
    {
    }

    public void Initialize(GameEntity e)
    {
        this.e = e;

        e.AddReviveCountListener(this);
        e.AddReviveCountRemovedListener(this);
    }

    public void TearDown()
    {
        // A killed entity skips the fade and is cleaned up immediately.
        if (e.isKilled)
        {
            CleanUp();
            return;
        }

        canvasGroup.DOKill();
        canvasGroup.DOFade(0, fadeOutDuration)
            .SetDelay(fadeOutDelay)
            .OnComplete(CleanUp);
    }

    public void Execute()
    {
        var facing = e.facing.value;
        // When the facing x is about zero, the last known direction is kept, so the bar does not
        // jump sides while the entity stands still.
        var isFacingRight = Mathf.Approximately(facing.x, 0) ? e.wasFacingRight : facing.x > 0;
        container.transform.SetLocalX(isFacingRight ? rightOffset : leftOffset);
        transform.position = e.view.transform.position;
    }

    public void OnReviveCount(GameEntity entity, int value)
    {
        // Example: with 5 required, a count of 2 gives 0.4; counts above 5 clamp to 1.
        var normalizedProgress = Mathf.Clamp01((float)value / (float)Contexts.sharedInstance.config.gameConfig.value.reviveCountRequired);
        progressBar.SetProgress(normalizedProgress, true);
    }

    void IReviveCountRemovedListener.OnReviveCountRemoved(GameEntity entity)
    {
        // When the count is removed without a revive, the bar stays where it was.
        if (entity.isRevived)
        {
            progressBar.SetProgress(1, true);
        }
    }

    void CleanUp()
    {
        e.RemoveReviveCountListener(this);
        e.RemoveReviveCountRemovedListener(this);
        e = null;
        Destroy();
    }
}

/*
 * Draws a fill-based progress bar whose foreground follows the value and whose optional midground
 * follows later. On every update, running tweens on both images are killed first. The new value is
 * then tweened over 0.2 s, with the midground delayed by 0.4 s, or applied at once when not
 * animated.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ProgressBar : MonoBehaviour
{
    [SerializeField] protected RectTransform rectTransform;
    [SerializeField] protected Image icon;
    [SerializeField] protected Image backgroundBar;
    [SerializeField] protected Image midgroundBar;
    [SerializeField] protected Image foregroundBar;

    [Range(0f, 1f)]
	public float progress;

    public void SetWidth(float width)
    {
        // Only the width changes; the current height is kept.
        this.rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
    }

    public void SetProgress(float progress, bool animated)
    {
        this.progress = progress;

        UpdateProgressBar(animated);
    }

    void UpdateProgressBar(bool animated = true)
    {
        // Stops any running fill tweens, so a new value does not compete with an earlier
        // animation.
        this.foregroundBar.DOKill();
        if (this.midgroundBar != null)
        {
            this.midgroundBar.DOKill();
        }

        if (animated)
        {
            this.foregroundBar.DOFillAmount(this.progress, 0.2f);

            if (this.midgroundBar != null)
            {
                // The midground starts 0.4 s after the foreground, so for a moment the old amount
                // remains visible behind the new one.
                this.midgroundBar.DOFillAmount(this.progress, 0.2f).SetDelay(0.4f);
            }
        }
        else
        {
            this.foregroundBar.fillAmount = this.progress;

            if (this.midgroundBar != null)
            {
                this.midgroundBar.fillAmount = this.progress;
            }
        }
    }
}

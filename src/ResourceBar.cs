/*
 * Draws a resource bar by resizing the foreground image to a fraction of the background's width,
 * and optionally prints the raw value.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ResourceBar : MonoBehaviour
{
    [SerializeField] protected Image backgroundBar;
    [SerializeField] protected Image foregroundBar;
    [SerializeField] protected TextMeshProUGUI foregroundText;

    public void UpdateBar(int value, int max, bool animated = true)
    {
        // The fraction is clamped to 0..1. For value 30 and max 120 it is 0.25, so a 200-wide
        // background gives a 50-wide foreground at the background's height.
        float progress = Mathf.Clamp01((float)value / (float)max);

        Rect rect = this.backgroundBar.rectTransform.rect;

        var targetSizeDelta = new Vector2(
            progress * rect.width,
            rect.height);

        if (animated)
        {
            this.foregroundBar.rectTransform.DOSizeDelta(targetSizeDelta, 0.2f);
        }
        else
        {
            this.foregroundBar.rectTransform.sizeDelta = targetSizeDelta;
        }

        this.UpdateBarText(value.ToString());
    }

    public void UpdateBarText(string value)
    {
        // The text element is optional; without one, only the bar changes.
        if (null == this.foregroundText)
        {
            return;
        }

        this.foregroundText.text = value;
    }

    public void ChangeBar(Sprite sprite)
    {
        this.foregroundBar.sprite = sprite;
    }
}

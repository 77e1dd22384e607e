/*
 * Wraps an icon image and a text label. Sprites and strings are set directly or faded to full
 * opacity, and SetTextAnimated keeps the sequence from UIUtils.AnimateText so that EndAnimation
 * can cut it short.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IconText : MonoBehaviour
{
    [SerializeField]
    Image icon;
    [SerializeField]
    TextMeshProUGUI text;

    Sequence currentSequence;

    public void Set(Sprite sprite, string text)
    {
        // A zero duration makes the fade finish at once.
        SetIcon(sprite, 0f);
        SetText(text);
    }

    public void SetIcon(Sprite sprite)
    {
        // A null sprite hides the icon instead of drawing an empty image.
        if (sprite == null)
        {
            icon.enabled = false;
        }
        else
        {
            icon.enabled = true;
            icon.sprite = sprite;
        }
    }
    
    public void SetIcon(Sprite sprite, float duration)
    {
        if (sprite == null)
        {
            icon.enabled = false;
        }
        else
        {
            icon.enabled = true;
            icon.sprite = sprite;
            // Fades alpha up to 1, so an icon left transparent becomes visible over the duration.
            icon.DOFade(1, duration);
        }
    }

    public void SetText(string text)
    {
        this.text.text = text;
    }

    public void SetTextColor(Color color)
    {
        text.color = color;
    }

    public void SetText<T>(T value)
    {
        text.text = value.ToString();
    }

    public void SetText(string text, float duration)
    {
        this.text.text = text;
        this.text.DOFade(1, duration);
    }

    public void SetTextAnimated<T>(T value, float duration, Color fromColor, Color toColor)
    {
        // The completion callback clears the field, so a finished sequence is not killed again.
        currentSequence = UIUtils.AnimateText(ref text, value, duration, duration,
            fromColor, toColor, () => { currentSequence = null; });
    }

    public void EndAnimation()
    {
        if (currentSequence != null)
        {
            // Passing true jumps the sequence to its end state before killing it.
            currentSequence.Kill(true);
        }
    }
}

/*
 * Sets an image and a text label, with optional DOTween fades and a staged animation for showing a
 * changed value. A null sprite disables the icon instead of assigning it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class IconTextViewController : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private TMPro.TextMeshProUGUI text;
    
    public void Set(Sprite sprite, string text)
    {
        // A zero duration makes the alpha fade to 1 take effect without a visible transition.
        SetIcon(sprite, 0);
        SetText(text);
    }

    public void SetIcon(Sprite sprite)
    {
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

    /// <summary>
    /// For duration 0.4, the sequence waits 0.8, then over 0.4 scales to 1.5 while blending the
    /// colour to toColor and typing in the new value, then over 0.2 scales back to 1, for 1.4
    /// seconds in all. The colour jumps to fromColor at once, before the wait.
    /// </summary>
    public void SetTextAnimated<T>(T value, float duration, Color fromColor, Color toColor)
    {
        text.color = fromColor;

        Sequence sequence = DOTween.Sequence();
        
        //WAIT
        sequence.AppendInterval(duration * 2);
        
        //UPSCALE
        sequence.Append(this.text.transform.DOScale(new Vector3(1.5f, 1.5f, 1), duration)
            .SetEase(Ease.InOutExpo));

        //SHOW GAIN
        sequence.Join(text.DOBlendableColor(toColor, duration));
        sequence.Join(text.DOText(value.ToString(), duration));

        //RESTORE SCALE
        sequence.Append(this.text.transform.DOScale(new Vector3(1, 1, 1), duration * 0.5f)
            .SetEase(Ease.Linear));

        sequence.Play();
    }

}

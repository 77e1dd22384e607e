/*
 * Shows one gamepad glyph sprite at its native size and toggles its own GameObject.
 */
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHintGamepad : MonoBehaviour
{
    public Image image;

    public void SetData(Sprite glyph)
    {
        image.enabled = true;
        image.sprite = glyph;
        image.SetNativeSize();
        // Sprite pivot is in pixels, so dividing by the rect size normalizes it: a pivot of
        // (32,16) in a 64x32 sprite gives (0.5,0.5).
        image.rectTransform.pivot = image.sprite.pivot / image.sprite.rect.size;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

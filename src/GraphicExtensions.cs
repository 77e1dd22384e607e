/*
 * Sets only a UI graphic's alpha, or matches an image's pivot to its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extension methods for UI graphics.
/// </summary>
public static class GraphicExtensions
{
    public static void SetAlpha(this Graphic graphic, float alpha)
    {
        var color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }

    public static void SetPivot(this Image image)
    {
        // Pixel pivot divided by rect size; e.g. pivot (32,0) with size (64,64) gives (0.5,0).
        image.rectTransform.pivot = image.sprite.pivot / image.sprite.rect.size;
    }
}

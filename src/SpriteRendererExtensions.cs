using UnityEngine;

/// <summary>
/// Extension methods for sprite renderers.
/// </summary>
public static class SpriteRendererExtensions
{
    /// <summary>
    /// Changes only alpha and keeps the tint.
    /// </summary>
    public static void SetAlpha(this SpriteRenderer renderer, float alpha)
    {
        var color = renderer.color;
        color.a = alpha;
        renderer.color = color;
    }
}

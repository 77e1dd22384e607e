using UnityEngine;

/// <summary>
/// Something whose renderers are tinted by spell effects.
/// </summary>
public interface ITintable
{
    SpriteRenderer[] GetTintableRenderers();
}

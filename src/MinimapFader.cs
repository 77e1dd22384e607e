/*
 * Only exposes an inspector-set array of sprite renderers; it has no logic of its own.
 */
using UnityEngine;

public class MinimapFader : MonoBehaviour
{
    [SerializeField] public SpriteRenderer[] spriteRenderers;
}

/*
 * Mirrors a tree once at start when checkTransform has a negative x scale: flipTransform's x scale
 * and the sprite are flipped, and the shadow's rotation is mirrored. With flipTransform unset,
 * only the shadow changes.
 */
using UnityEngine;

public class TreeFlipper : MonoBehaviour
{
    [SerializeField] Transform checkTransform;
    [SerializeField] Transform flipTransform;
    [SerializeField] SpriteRenderer tree;

    [SerializeField] SpriteRenderer shadow;

    void Start()
    {
        var flip = checkTransform.localScale.x < 0;

        if (flipTransform != null)
        {
            // Flip
            var scale = flipTransform.localScale;
            scale.x *= flip ? -1 : 1;
            flipTransform.localScale = scale;
            tree.flipX = flip;
        }

        var rotation = shadow.transform.localRotation;
        rotation.z *= flip ? -1 : 1;
        shadow.transform.localRotation = rotation;
    }
}

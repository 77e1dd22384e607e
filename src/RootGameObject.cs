using UnityEngine;
using UnityEngine.Rendering;
using CatQuest;

public class RootGameObject : MonoBehaviour
{
    [SerializeField] SortingGroup sortingGroup;
    [SerializeField] SpriteRenderer[] spriteRenderers;

    void Start()
    {
        // Parent is unnecessary after play mode begins.
        transform.SetParent(null);
        
        // Values must be set at the start of play mode.
        if (sortingGroup != null)
        {
            // Sorting order depends on the y position at start, so objects placed lower on screen
            // are ordered accordingly.
            sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y);
        }

        if (spriteRenderers != null)
        {
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                spriteRenderer.sortingOrder = Formula.GetSortingOrder(transform.position.y);
            }
        }
    }
}

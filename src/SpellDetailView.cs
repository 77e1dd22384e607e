using UnityEngine;

/// <summary>
/// Spell slots of the character panel, faded through canvasGroup.
/// </summary>
public class SpellDetailView : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    [SerializeField] SpellDetailSlotWidget[] slots;

    public void MaskOn(bool on, float duration)
    {
        foreach (SpellDetailSlotWidget slot in slots)
        {
            slot.MaskOn(on, duration);
        }
    }
}

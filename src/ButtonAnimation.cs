using DG.Tweening;
using UnityEngine;

/// <summary>
/// Scales the button up while the pointer is over it, when responsive.
/// </summary>
public class ButtonAnimation : MonoBehaviour
{
    public bool isResponsive = true;
    [SerializeField] float hoverScale = 1.1f;
    [SerializeField] float duration = 0.15f;

    public void PointerEnterCallback()
    {
        ScaleTo(hoverScale);
    }

    public void PointerExitCallback()
    {
        ScaleTo(1f);
    }

    void ScaleTo(float scale)
    {
        if (!isResponsive) return;
        transform.DOKill();
        transform.DOScale(scale, duration).SetUpdate(isIndependentUpdate: true);
    }
}

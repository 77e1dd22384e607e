/*
 * Drives a two-layer fill bar from defence events. OnDefence turns the current value and the
 * entity's maximum into a 0–1 fill. When the maximum changes, the fill snaps to its new amount;
 * otherwise the foreground tweens at once and the midground follows after a 0.4 s delay, leaving a
 * trailing segment. SetNormalizedBarLength resizes the base rect against the width cached in
 * Awake, so Awake must run first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DefBar : MonoBehaviour, IDefenceListener
{
    [SerializeField]
    RectTransform barBaseRectTransform;
    [SerializeField]
    Image foregroundBar;
    [SerializeField]
    Image midGroundBar;

    [SerializeField] 
    private RectTransform capDividerTransform;
    [SerializeField]
    private RectTransform capTransform;

    private Vector2 cachedSizeDelta;

    public bool animateFilling = true;
    private int previousMaxDef;

    void Awake()
    {
        // Full-size width kept here; later lengths are fractions of it, e.g. a width of 200 at 0.5
        // becomes 100.
        cachedSizeDelta = barBaseRectTransform.sizeDelta;
    }

    /// <summary>
    /// Normalized value between 0 and 1.
    /// </summary>
    public void SetNormalizedBarLength(float value)
    {
        // Zero or less collapses the divider to no width.
        if (value <= 0)
        {
            capDividerTransform.sizeDelta = new Vector2(0, 38);
            capTransform.sizeDelta = new Vector2(24, 38);
        }
        else
        {
            capDividerTransform.sizeDelta = new Vector2(12, 38);
            capTransform.sizeDelta = new Vector2(24, 35);
        }
        
        barBaseRectTransform.sizeDelta = new Vector2(cachedSizeDelta.x * value, cachedSizeDelta.y);
    }

    public void OnDefence(GameEntity entity, int value)
    {
        int maxDef = entity.GetMaxDefence();

        // previousMaxDef starts at 0, so the first nonzero maximum also snaps rather than
        // animates.
        if (maxDef != previousMaxDef)
        {
            previousMaxDef = maxDef;
            animateFilling = false;
        }

        // Returning here keeps the division below from running with a zero maximum.
        if (maxDef == 0)
        {
            SetNormalizedBarLength(0);
            return;
        }

        SetNormalizedBarLength(1);
        
        // Killing without completing leaves each fill where it is, so the new tween starts from
        // the current amount.
        foregroundBar.DOKill(false);
        midGroundBar.DOKill(false);

        // Not clamped: value 30 with maximum 60 gives 0.5, and a value above the maximum gives
        // more than 1.
        float normalizedValue = (float)value / maxDef;

        if (animateFilling)
        {
            midGroundBar.DOFillAmount(normalizedValue, 0.2f).SetDelay(0.4f);
            foregroundBar.DOFillAmount(normalizedValue, 0.2f);
        }
        else
        {
            midGroundBar.fillAmount = normalizedValue;
            foregroundBar.fillAmount = normalizedValue;
        }

        // Re-armed here, so only the one update after a maximum change skips the animation.
        animateFilling = true;
    }

    public void DOFill(float normalizedValue, float duration, float delay)
    {
        foregroundBar.DOKill(false);
        midGroundBar.DOKill(false);
    
        // The midground runs the same linear tween 0.4 s later than the foreground.
        foregroundBar.DOFillAmount(normalizedValue, duration).SetEase(Ease.Linear).SetDelay(delay);
        midGroundBar.DOFillAmount(normalizedValue, duration).SetEase(Ease.Linear).SetDelay(delay + 0.4f);
    }
}

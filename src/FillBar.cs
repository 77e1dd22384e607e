using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health, mana or experience bar. The fill is the value over baseValue; the update after
/// animateFilling is turned off snaps, later ones animate again.
/// </summary>
public class FillBar : MonoBehaviour, IHealthListener, IManaListener, IExperienceListener
{
    [SerializeField]
    RectTransform barBaseRectTransform;
    [SerializeField]
    Image foregroundBar;

    /// <summary>
    /// The value of a full bar.
    /// </summary>
    public int baseValue;
    public bool animateFilling = true;

    private Vector2 cachedSizeDelta;
    private float percentageFill;

    void Awake()
    {
        cachedSizeDelta = barBaseRectTransform.sizeDelta;
    }

    /// <summary>
    /// Between 0 and 1.
    /// </summary>
    public float PercentageFill
    {
        get { return percentageFill; }
        set
        {
            percentageFill = value;
            foregroundBar.DOKill(false);
            if (animateFilling)
            {
                foregroundBar.DOFillAmount(value, 0.2f);
            }
            else
            {
                foregroundBar.fillAmount = value;
            }
            animateFilling = true;
        }
    }

    /// <summary>
    /// Normalized value between 0 and 1 of the bar's designed width.
    /// </summary>
    public void SetNormalizedBarLength(float value)
    {
        barBaseRectTransform.sizeDelta = new Vector2(cachedSizeDelta.x * value, cachedSizeDelta.y);
    }

    public void DOFill(float normalizedValue, float duration, float delay)
    {
        percentageFill = normalizedValue;
        foregroundBar.DOKill(false);
        foregroundBar.DOFillAmount(normalizedValue, duration).SetEase(Ease.Linear).SetDelay(delay);
    }

    public void OnHealth(GameEntity entity, int value)
    {
        baseValue = Utils.GetMaxHealth(entity);
        SetValue(value);
    }

    public void OnMana(GameEntity entity, int value)
    {
        baseValue = entity.stats.mana.Value;
        SetValue(value);
    }

    public void OnExperience(GameStateEntity entity, int value)
    {
        SetValue(value);
    }

    /// <summary>
    /// A baseValue of 0 or less shows an empty bar.
    /// </summary>
    void SetValue(int value)
    {
        PercentageFill = baseValue > 0 ? Mathf.Clamp01((float)value / baseValue) : 0f;
    }
}

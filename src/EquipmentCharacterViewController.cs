/*
 * Shows a character's portrait, HP and mana bars, base stats and the change each stat would get,
 * and darkens the portrait and banner when masked. Init hooks the portrait button's pointer enter
 * and exit callbacks and Teardown removes them, so the two calls go in pairs. MaskOn records
 * whether the mask is on. The pointer handlers read that flag: while masked they brighten the
 * portrait on hover and darken it again on exit, and while unmasked they do nothing.
 */
using DG.Tweening;
using Gardaro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentCharacterViewController : MonoBehaviour
{
    public Image banner;
    public RawImage characterTexture;

    public UIButtonViewController characterButton;

    public Color darkenColor;
    public Color characterHighLight;

    [SerializeField]
    private FillBar hpBar, manaBar;
    [SerializeField]
    private TextMeshProUGUI hpStat, hpChange, manaStat, manaChange;
    [SerializeField]
    private TextMeshProUGUI attackStat, attackChange, magicStat, magicChange, defenseStat, defenseChange;

    public Color positiveColor, negativeColor;

    public CanvasGroup canvasGroup;
    public CanvasGroup informationCanvasGroup;

    /// <summary>
    /// Set only by MaskOn and read by the two pointer handlers.
    /// </summary>
    bool isMaskOn;

    /// <summary>
    /// Must be called once, after constructions, to setup dependencies not handled yet.
    /// </summary>
    public void Init()
    {
        characterButton.AddPointerEnterCallback(PointerEnterPortrait);
        characterButton.AddPointerExitCallback(PointerExitPortrait);
    }

    /// <summary>
    /// Must be called when being destroyed
    /// </summary>
    public void Teardown()
    {
        characterButton.RemovePointerEnterCallback(PointerEnterPortrait);
        characterButton.RemovePointerExitCallback(PointerExitPortrait);
    }

    public void SetHP(int current, int max)
    {
        // The bar fills by the ratio of current to max, so 30 of 120 gives 0.25. The text shows
        // the max value, not the current one.
        hpBar.baseValue = max;
        hpBar.PercentageFill = current / (float)max;
        hpStat.text = max.ToString();
    }

    public void SetMana(int current, int max)
    {
        manaBar.baseValue = max;
        manaBar.PercentageFill = current / (float)max;
        manaStat.text = max.ToString();
    }

    public void SetBaseStats(int attack, int magic, int defense)
    {
        attackStat.text = attack.ToString();
        magicStat.text = magic.ToString();
        defenseStat.text = defense.ToString();
    }

    public void SetStatChanges(int attack, int magic, int defense, int hp, int mana)
    {
        // Each change follows one rule: zero hides its label. Otherwise the label shows the value
        // in Utils.plusMinusStringFormat, coloured positiveColor above zero and negativeColor
        // below.
        if (attack == 0)
        {
            attackChange.enabled = false;
        }
        else
        {
            attackChange.enabled = true;
            attackChange.text = attack.ToString(Utils.plusMinusStringFormat);
            attackChange.color = attack > 0 ? positiveColor : negativeColor;
        }

        if (magic == 0)
        {
            magicChange.enabled = false;
        }
        else
        {
            magicChange.enabled = true;
            magicChange.text = magic.ToString(Utils.plusMinusStringFormat);
            magicChange.color = magic > 0 ? positiveColor : negativeColor;
        }

        if (defense == 0)
        {
            defenseChange.enabled = false;
        }
        else
        {
            defenseChange.enabled = true;
            defenseChange.text = defense.ToString(Utils.plusMinusStringFormat);
            defenseChange.color = defense > 0 ? positiveColor : negativeColor;
        }

        if (hp == 0)
        {
            hpChange.enabled = false;
        }
        else
        {
            hpChange.enabled = true;
            hpChange.text = hp.ToString(Utils.plusMinusStringFormat);
            hpChange.color = hp > 0 ? positiveColor : negativeColor;
        }

        if (mana == 0)
        {
            manaChange.enabled = false;
        }
        else
        {
            manaChange.enabled = true;
            manaChange.text = mana.ToString(Utils.plusMinusStringFormat);
            manaChange.color = mana > 0 ? positiveColor : negativeColor;
        }
    }

    public void MaskOn(bool on, float duration)
    {
        isMaskOn = on;

        // White leaves the images untinted, while darkenColor tints both the banner and the
        // portrait.
        Color color = on ? darkenColor : Color.white;

        // Earlier colour tweens are killed so that a quick toggle does not leave two tweens racing
        // to different colours.
        banner.DOKill();
        characterTexture.DOKill();

        banner.DOColor(color, duration).SetUpdate(isIndependentUpdate: true);
        characterTexture.DOColor(color, duration).SetUpdate(isIndependentUpdate: true);
    }

    /// <summary>
    /// Affects only SetStatChanges calls made afterwards. Labels already coloured keep their
    /// colour.
    /// </summary>
    public void SetColors(Color positive, Color negative)
    {
        positiveColor = positive;
        negativeColor = negative;
    }

    void PointerEnterPortrait()
    {
        if (isMaskOn)
        {
            // The colour tween is killed before the colour is set directly, otherwise a MaskOn
            // fade still running would overwrite the highlight.
            characterTexture.DOKill();
            characterTexture.color = characterHighLight;
        }
    }

    void PointerExitPortrait()
    {
        if (isMaskOn)
        {
            // Restores the darkened tint at once, matching the colour MaskOn ends on while masked.
            characterTexture.DOKill();
            characterTexture.color = darkenColor;
        }
    }
}

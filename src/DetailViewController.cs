/*
 * Fills a detail panel with either an equipment item's or a spell's name, level and stat figures,
 * and can swap those stats for an instruction view. SetEquipmentStats and SetSpellStats each set
 * the visibility of every stat row they touch, so the panel can switch between the two kinds
 * without being cleared first. MaskOn cross-fades the stat and passive groups against the
 * instruction group, whose text comes from SetInstruction. SetButton and ButtonPressedAnimation
 * style the action button. All tweens run on unscaled time, so they still play while the game's
 * time scale is zero.
 */
using CatQuest;
using DG.Tweening;
using Gardaro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DetailViewController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI title, levelNumberText;
    [SerializeField]
    private TextMeshProUGUI damageText, defenseText, healthText, magicText, spellText;
    [SerializeField]
    private Image damageImage, defenseImage, healthImage, magicImage, spellImage;
    [SerializeField]
    private Image buttonImage;
    [SerializeField]
    private TextMeshProUGUI passiveText;

    [SerializeField]
    private CanvasGroup mainStatsGroup;
    [SerializeField]
    private CanvasGroup passiveGroup;
    [SerializeField]
    private InstructionViewController instructionGroup;

    public UIButtonViewController button;

    public Sprite greenButtonSprite, redButtonSprite;

    public CanvasGroup canvasGroup;

    /// <summary>
    /// Init has no body, so the setters below do not depend on it being called.
    /// </summary>
    public void Init()
    {
    }

    public void SetEquipmentStats(Equipment equipment)
    {
        title.text = LocalizationHelper.GetEquipmentName(equipment.itemData);
        levelNumberText.text = equipment.level.ToString();

        // The four stats follow one rule: a zero value hides both the icon and the text, and any
        // other value shows both with the number formatted by Utils.plusMinusStringFormat.
        int value = equipment.attack;
        if (value == 0)
        {
            damageImage.enabled = false;
            damageText.enabled = false;
        }
        else
        {
            damageImage.enabled = true;
            damageText.enabled = true;
            damageText.text = value.ToString(Utils.plusMinusStringFormat);
        }

        value = equipment.defence;
        if (value == 0)
        {
            defenseImage.enabled = false;
            defenseText.enabled = false;
        }
        else
        {
            defenseImage.enabled = true;
            defenseText.enabled = true;
            defenseText.text = value.ToString(Utils.plusMinusStringFormat);
        }

        value = equipment.health;
        if (value == 0)
        {
            healthImage.enabled = false;
            healthText.enabled = false;
        }
        else
        {
            healthImage.enabled = true;
            healthText.enabled = true;
            healthText.text = value.ToString(Utils.plusMinusStringFormat);
        }

        value = equipment.magic;
        if (value == 0)
        {
            magicImage.enabled = false;
            magicText.enabled = false;
        }
        else
        {
            magicImage.enabled = true;
            magicText.enabled = true;
            magicText.text = value.ToString(Utils.plusMinusStringFormat);
        }

        // A null description hides the whole passive group. Any other string, even an empty one,
        // shows the group.
        var description = LocalizationHelper.GetEquipmentPassiveDescription(equipment.itemData);
        if (description == null)
        {
            passiveGroup.gameObject.SetActive(false);
        }
        else
        {
            passiveGroup.gameObject.SetActive(true);
            passiveText.text = description;
        }

        // The spell row is hidden here because a spell may have been shown in this panel before.
        spellImage.enabled = false;
        spellText.enabled = false;
    }

    public void SetSpellStats(SpellAttained spell)
    {
        title.text = LocalizationHelper.GetSpellName(spell.data);
        levelNumberText.text = spell.level.ToString();

        // For spells the passive group is always shown, carrying the spell's description.
        passiveGroup.gameObject.SetActive(true);
        passiveText.text = LocalizationHelper.GetSpellDescription(spell.data);

        // Every stat row is hidden first, so a spell with no primary effect ends with only the
        // title, level and description visible.
        damageImage.enabled = false;
        damageText.enabled = false;
        defenseImage.enabled = false;
        defenseText.enabled = false;
        healthImage.enabled = false;
        healthText.enabled = false;
        magicImage.enabled = false;
        magicText.enabled = false;
        spellImage.enabled = false;
        spellText.enabled = false;

        var primaryEffect = spell.data.GetPrimaryEffect();
        if (primaryEffect == null)
        {
            return;
        }
        // The number shown comes from the primary effect evaluated at the spell's current level.
        int spellEffectValue = Utils.GetCurrentSpellStatValue(primaryEffect, spell.level);

        // SetNativeSize runs after the sprite swap so the icon takes that sprite's own pixel size.
        spellImage.sprite = spell.data.statIcon;
        spellImage.SetNativeSize();
        spellText.text = spellEffectValue.ToString(Utils.plusMinusStringFormat);
        spellImage.enabled = true;
        spellText.enabled = true;
    }

    public void SetButton(bool equipped)
    {
        // true picks the red sprite and false the green one.
        buttonImage.sprite = equipped ? redButtonSprite : greenButtonSprite;
    }

    public void MaskOn(bool on, float duration)
    {
        // Running fades are killed first, so an earlier MaskOn call does not keep fading against
        // the new one.
        mainStatsGroup.DOKill();
        instructionGroup.canvasGroup.DOKill();
        passiveGroup.DOKill();

        if (on)
        {
            mainStatsGroup.DOFade(0.0f, duration).SetUpdate(isIndependentUpdate: true);
            passiveGroup.DOFade(0.0f, duration).SetUpdate(isIndependentUpdate: true);
            instructionGroup.canvasGroup.DOFade(1.0f, duration).SetUpdate(isIndependentUpdate: true);

            // Only the main stats group stops taking input and raycasts while masked. The passive
            // and instruction groups keep their settings.
            mainStatsGroup.interactable = false;
            mainStatsGroup.blocksRaycasts = false;
        }
        else
        {
            mainStatsGroup.DOFade(1.0f, duration).SetUpdate(isIndependentUpdate: true);
            passiveGroup.DOFade(1.0f, duration).SetUpdate(isIndependentUpdate: true);
            instructionGroup.canvasGroup.DOFade(0.0f, duration).SetUpdate(isIndependentUpdate: true);

            mainStatsGroup.interactable = true;
            mainStatsGroup.blocksRaycasts = true;
        }
    }

    public void ButtonPressedAnimation()
    {
        button.transform.DOKill();

        float defaultScale = 0.7f;
        float pressedScale = 0.5f;
        // The shrink time scales with how far above 0.5 the button currently is. From the default
        // 0.7 it is (0.7 - 0.5) / 0.5 * 0.05 = 0.02 seconds, and from 0.5 it is zero.
        float timeToShrink = (button.transform.localScale.x - pressedScale) / pressedScale * 0.05f;

        // The sequence shrinks the button to 0.5, holds for the same time, grows it back to 0.7
        // over 0.05 seconds with an ease-in curve, then waits 0.05 seconds. The DOKill above stops
        // any earlier scale tween on the button.
        DOTween.Sequence()
            .SetUpdate(isIndependentUpdate: true)
            .Append(button.transform.DOScale(pressedScale, timeToShrink))
            .AppendInterval(timeToShrink)
            .Append(button.transform.DOScale(defaultScale, 0.05f).SetEase(Ease.InQuad))
            .AppendInterval(0.05f);
    }

    public void SetInstruction(string message, bool showHint = true)
    {
        instructionGroup.SetText(message, showHint);
    }

}

/*
 * Shows an equipment item or a spell in a panel that slides down into view and then animates from
 * the values before a level-up to the current ones. One of the SetData overloads fills the shared
 * baseStats, newStats, level fields and isEquipmentDataSet. Show then moves the container and, 0.3
 * seconds later, runs the matching level-up animation. Input stays blocked until that animation's
 * completion callback sets allowInput, or until a fixed delay does when nothing changed. After
 * that, a Submit action or a left click either finishes a running level animation early or hides
 * the panel.
 */
using System.Collections.Generic;
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Audio;
using Gardaro.Localization;
using I2.Loc;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CatQuest;

/// <summary>
/// Used by Item Intel and Revelations
/// </summary>
public class ItemPanelViewController : BasePanelViewController, IPointerClickHandler
{
    [SerializeField] TextMeshProUGUI itemName;
    [SerializeField] Image itemImage;

    [SerializeField] TextMeshProUGUI itemLevel;
    [SerializeField] TextMeshProUGUI levelText;
    [SerializeField] RectTransform levelGroup;

    [SerializeField] Image buttonHint;

    /// <summary>
    /// Slots 0 to 3 show attack, defence, health and magic for equipment; slot 4 shows the single
    /// primary stat of a spell.
    /// </summary>
    [SerializeField] List<IconText> iconTexts;
    [SerializeField] TextMeshProUGUI passiveText;
    [SerializeField] CanvasGroup passiveGroup;

    [SerializeField] StaticAnimation arrowAnimation;

    public Color baseLevelColor;
    public Color baseStatColor;

    public Color increasedLevelColor;
    public Color increasedStatColor;
    public Color decreasedStatColor;

    /// <summary>
    /// The GameObject that contains text / image components in this view. It's used to animate in / out.
    /// </summary>
    public GameObject container;
    public float startYPosition;
    public float movementDuration;

    /// <summary>
    /// Resting Y of the container for the current Show, picked from normalYPosition or
    /// centeredYPosition by the centered flag.
    /// </summary>
    float endYPosition;
    [SerializeField] float normalYPosition;
    [SerializeField] float centeredYPosition;

    //the level before the stat / level up. Used in "LEVEL X -> LEVEL Y"
    int prevLevel;
    //the level of the item's data. Used in "LEVEL X -> LEVEL Y" as well as "STATX +N"
    int currentLevel;
    /// <summary>
    /// Stats in the order attack, defence, health, magic, and spells use only index 0. baseStats
    /// holds values at the previous level, newStats at the current one.
    /// </summary>
    int[] baseStats = new int[4];
    int[] newStats = new int[4];

    Equipment equipment;
    SpellAttained spell;

    /// <summary>
    /// Chooses which level-up animation Show runs: the equipment one when true, the spell one when
    /// false.
    /// </summary>
    bool isEquipmentDataSet = true;
    /// <summary>
    /// Blocks Submit and clicks from the start of Show until CleanUpAfterAnimationSequence runs.
    /// </summary>
    bool allowInput;
    /// <summary>
    /// When false, no level sequence will call the cleanup, so Show schedules it itself.
    /// </summary>
    bool hasAnimation;
    bool centered;
    /// <summary>
    /// Non-null only while the level animation runs; the input handlers use it to choose between
    /// finishing the animation and hiding.
    /// </summary>
    Sequence itemLevelSequence;

    #region Public API
    /// <summary>
    /// Puts the panel into its hidden state before first use and defaults the resting position to
    /// the non-centered one.
    /// </summary>
    public void Initialize()
    {
        baseCanvas.enabled = false;
        baseCanvasGroup.alpha = 0f;
        baseCanvasGroup.interactable = false;

        endYPosition = normalYPosition;
    }

    /// <summary>
    /// Set the stats / level when we upgrade
    /// </summary>
    void EquipmentLevelUpAnimation()
    {
        // With no level change the stats already show their final values and hasAnimation is
        // false, so Show handles the cleanup instead.
        if (currentLevel == prevLevel) return;

        //update stats
        for (int i = 0; i < 4; i++)
        {
            // Each slot fades from the base color to a highlight chosen by sign: a negative new
            // value uses decreasedStatColor, while zero or positive uses increasedStatColor.
            iconTexts[i].SetTextAnimated(newStats[i].ToString(), 0.5f, baseStatColor, newStats[i] < 0 ? decreasedStatColor : increasedStatColor);
        }
        // The sequence's completion callback re-enables input and clears itemLevelSequence.
        itemLevelSequence = AnimateLevel(currentLevel, 0.5f, 0.5f, baseLevelColor, increasedLevelColor, CleanUpAfterAnimationSequence);
    }

    /// <summary>
    /// Set the (level - 1) stat when we upgrade
    /// </summary>
    void SpellLevelUpAnimation()
    {
        IconText iconText = iconTexts[4];

        // Healpaw and Manapaw values are shown as plain integers, and every other spell uses the
        // plus/minus percentage format, matching SetData.
        string spellName = spell.data.spellName;
        if (!spellName.Equals("Healpaw") && !spellName.Equals("Manapaw"))
        {
            iconText.SetTextAnimated(newStats[0].ToString(Utils.plusMinusPercentageStringFormat), 0.5f, baseStatColor, increasedStatColor);
        }
        else
        {
            iconText.SetTextAnimated(newStats[0].ToString(), 0.5f, baseStatColor, increasedStatColor);
        }

        itemLevelSequence = AnimateLevel(spell.level, 0.5f, 0.5f, baseLevelColor, increasedLevelColor, CleanUpAfterAnimationSequence);
    }

    /// <summary>
    /// Forces the running animations to their final state. Kill(true) completes the level sequence
    /// first, so its OnComplete callback still runs CleanUpAfterAnimationSequence and input is
    /// re-enabled.
    /// </summary>
    void EndAnimation()
    {
        for (int i = 0; i < 4; i++)
        {
            iconTexts[i].EndAnimation();
        }

        if (itemLevelSequence != null)
        {
            itemLevelSequence.Kill(true);
        }

        // Also stops any remaining tween that targets the item level text directly.
        itemLevel.DOKill();
    }

    public void SetData(CatQuest.Data.EquipmentItemData equipmentData)
    {
        // Looks up the player's owned entry for this item to get its level and prevLevel; the
        // centered flag passed on is whatever the previous call stored.
        Equipment eq = FindEquipmentByData(equipmentData);
        equipment = eq;
        SetData(eq.itemData, eq.level, eq.prevLevel, centered);
    }

    /// <summary>
    /// Stats after a level up.
    /// </summary>
    public void SetData(CatQuest.Data.EquipmentItemData equipmentData, int eqLevel, int eqPrevLevel, bool centered = false)
    {
        currentLevel = eqLevel;
        prevLevel = eqPrevLevel;
        this.centered = centered;

        // Stops a slide still in progress and completes leftover level-up animations so they
        // cannot overwrite the new values.
        container.transform.DOKill();
        EndAnimation();
        isEquipmentDataSet = true;
        CatQuest.Data.EquipmentItemData data = equipmentData;
        itemImage.sprite = data.icon;
        itemImage.SetNativeSize();
        itemName.SetTranslatedText(LocalizationHelper.GetEquipmentName(data));
        itemLevel.color = baseLevelColor;
        levelText.color = baseLevelColor;

        //set the old stats based on the "previous" or "current" level value
        GameConfigData cd = Contexts.sharedInstance.config.gameConfig.value;
        float atk = cd.equipmentAttackGrowthMultiplier;
        float def = cd.equipmentDefenseGrowthMultiplier;
        float hp = cd.equipmentHealthGrowthMultiplier;
        float mag = cd.equipmentMagicGrowthMultiplier;

        // Example: an item raised from level 2 to 3 first shows level 2 stats and the text 2, then
        // animates to the level 3 values; an unchanged level 3 shows level 3 values directly and
        // leaves newStats untouched.
        if (eqLevel == eqPrevLevel)
        {
            baseStats[0] = Formula.GetEquipmentStatValue(data.attack, atk, eqLevel);
            baseStats[1] = Formula.GetEquipmentStatValue(data.defence, def, eqLevel);
            baseStats[2] = Formula.GetEquipmentStatValue(data.health, hp, eqLevel);
            baseStats[3] = Formula.GetEquipmentStatValue(data.magic, mag, eqLevel);
            itemLevel.text = eqLevel.ToString();
        }
        else
        {
            baseStats[0] = Formula.GetEquipmentStatValue(data.attack, atk, eqPrevLevel);
            baseStats[1] = Formula.GetEquipmentStatValue(data.defence, def, eqPrevLevel);
            baseStats[2] = Formula.GetEquipmentStatValue(data.health, hp, eqPrevLevel);
            baseStats[3] = Formula.GetEquipmentStatValue(data.magic, mag, eqPrevLevel);
            newStats[0] = Formula.GetEquipmentStatValue(data.attack, atk, eqLevel);
            newStats[1] = Formula.GetEquipmentStatValue(data.defence, def, eqLevel);
            newStats[2] = Formula.GetEquipmentStatValue(data.health, hp, eqLevel);
            newStats[3] = Formula.GetEquipmentStatValue(data.magic, mag, eqLevel);
            itemLevel.text = eqPrevLevel.ToString();
        }

        IconText iconText;
        for (int i = 0; i < 4; i++)
        {
            iconText = iconTexts[i];
            // A stat whose value at the base level is zero is hidden.
            iconText.gameObject.SetActive(baseStats[i] != 0);
            iconText.SetTextColor(baseStatColor);
            iconText.SetText(baseStats[i].ToString());
        }
        // The spell slot is hidden for equipment.
        iconTexts[4].gameObject.SetActive(false);

        string equipmentPassive = LocalizationHelper.GetEquipmentPassiveDescription(equipmentData);
        // An item without a passive description hides the passive block through its alpha rather
        // than by deactivating it.
        if (string.IsNullOrEmpty(equipmentPassive))
        {
            passiveGroup.alpha = 0f;
        }
        else
        {
            passiveGroup.alpha = 1f;
            passiveText.SetTranslatedText(equipmentPassive);
            passiveText.color = SingletonScriptableObject<InventoryConfig>.Instance.textConfig.itemPassiveDescriptionColor;
        }

        // Matches the early return in EquipmentLevelUpAnimation.
        hasAnimation = eqLevel != eqPrevLevel;
    }

    public void SetData(CatQuest.Data.SpellData spellData)
    {
        container.transform.DOKill();
        EndAnimation();

        // The level shown and its stat values come from the player's attained entry, not from
        // spellData.
        SpellAttained spellAttained = FindSpellAttainedByData(spellData);
        spell = spellAttained;

        isEquipmentDataSet = false;
        itemImage.sprite = spellData.icon;
        itemImage.SetNativeSize();
        itemName.SetTranslatedText(LocalizationHelper.GetSpellName(spellData));
        itemLevel.color = baseLevelColor;
        levelText.color = baseLevelColor;

        passiveGroup.alpha = 1f;
        passiveText.SetTranslatedText(LocalizationHelper.GetSpellDescription(spellData));
        passiveText.color = SingletonScriptableObject<InventoryConfig>.Instance.textConfig.itemPassiveDescriptionColor;

        InstantEffect data = spellData.GetPrimaryEffect();
        // Example: a spell going from level 1 to 2 starts out showing its level 1 value and later
        // animates to the level 2 value.
        baseStats[0] = Utils.GetCurrentSpellStatValue(data, spell.prevLevel);
        newStats[0] = Utils.GetCurrentSpellStatValue(data, spell.level);

        itemLevel.text = spell.prevLevel.ToString(); //set to the level before the level up 

        IconText iconText = iconTexts[4];
        iconText.gameObject.SetActive(true);
        iconText.SetTextColor(baseStatColor);
        string spellName = spellData.spellName;
        if (!spellName.Equals("Healpaw") && !spellName.Equals("Manapaw"))
        {
            iconText.SetText(baseStats[0].ToString(Utils.plusMinusPercentageStringFormat));

        }
        else
        {
            iconText.SetText(baseStats[0].ToString());
        }
        iconText.SetIcon(spellData.statIcon);

        for (int i = 0; i < 4; i++)
        {
            iconText = iconTexts[i];
            iconText.gameObject.SetActive(false);
        }

        // Spells always run SpellLevelUpAnimation, which always ends by calling the cleanup, even
        // if the level did not change.
        hasAnimation = true;
    }

    public override void Show()
    {
        baseCanvas.enabled = true;

        allowInput = false;
        // Starts 190 units above the resting point; for example, a resting Y of 40 starts at 230
        // and slides down to 40.
        endYPosition = centered ? centeredYPosition : normalYPosition;
        Vector3 position = container.transform.localPosition;
        position.y = endYPosition + 190f;
        container.transform.localPosition = position;

        arrowAnimation.StartAnimation();

        // SetUpdate(true) makes these tweens ignore Time.timeScale. The slide is launched inside a
        // callback, so the sequence does not wait for it, and the level-up animation starts 0.3
        // seconds after the slide begins, overlapping it when movementDuration exceeds 0.3.
        Sequence s = DOTween.Sequence().SetUpdate(true)
    .AppendCallback(() => container.transform.DOLocalMoveY(endYPosition, movementDuration).SetUpdate(true).SetEase(Ease.OutBack))
    .AppendInterval(0.3f)
    .AppendCallback(() =>
    {
        if (isEquipmentDataSet)
        {
            EquipmentLevelUpAnimation();
        }
        else
        {
            SpellLevelUpAnimation();
        }
    });

        if (!hasAnimation)
        {
            // Without this, input would never be re-enabled when nothing animates.
            s.AppendInterval(0.5f).AppendCallback(CleanUpAfterAnimationSequence);
        }

        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);

    }

    public override void Hide()
    {
        base.Hide();

        // Stops the arrow animation started in Show.
        arrowAnimation.EndAnimation();
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        //uses a cool down
        if (!allowInput) return;

        // Actions other than Submit are ignored.
        if (action == UIInputActions.Submit)
        {
            // A press during the animation only finishes it, and Kill's completion callback sets
            // allowInput; a later press hides the panel.
            if (itemLevelSequence != null)
            {
                EndAnimation();
            }
            else
            {
                Hide();
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!allowInput) return;

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Same rule as Submit in ProcessInput.
            if (itemLevelSequence != null)
            {
                EndAnimation();
            }
            else
            {
                Hide();
            }
        }
    }

    #endregion

    #region Helpers
    /// <summary>
    /// Waits for the delay, then over duration scales the level group to 1.5 while fading both
    /// texts to toColor and typing the new value, then shrinks back in half that time. With 0.5 and
    /// 0.5 it runs 0.5 + 0.5 + 0.25 = 1.25 seconds. It is returned so callers can complete it
    /// early.
    /// </summary>
    Sequence AnimateLevel(int value, float duration, float delay, Color fromColor, Color toColor, TweenCallback callback = null)
    {
        levelText.color = fromColor;
        itemLevel.color = fromColor;

        Sequence s = DOTween.Sequence().SetUpdate(true)
            .AppendInterval(delay)
            .Append(levelGroup.DOScale(new Vector3(1.5f, 1.5f, 1f), duration).SetEase(Ease.InOutExpo)) //scale the level group up
            .Join(levelText.DOBlendableColor(toColor, duration)) //animate the text color level text
            .Join(itemLevel.DOBlendableColor(toColor, duration)) //animate the text color for the item level
            .Join(itemLevel.DOText(value.ToString(), duration)) //update the actual Item Level value with DOTween
            .Append(levelGroup.DOScale(new Vector3(1f, 1f, 1f), duration * 0.5f).SetEase(Ease.Linear)); //ease back to normal size

        if (callback != null)
            s.OnComplete(callback);

        s.Play();

        return s;
    }

    /// <summary>
    /// Linear search of the player's equipment list that returns the first entry for this item
    /// data, or null if there is none.
    /// </summary>
    Equipment FindEquipmentByData(EquipmentItemData data)
    {
        foreach (var equipment in Contexts.sharedInstance.gameState.equipmentList.value)
        {
            if (equipment.itemData == data)
            {
                return equipment;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search over attained spells, returning null when the spell is not attained.
    /// </summary>
    SpellAttained FindSpellAttainedByData(SpellData data)
    {
        foreach (SpellAttained spellAttained in Contexts.sharedInstance.gameState.spellsAttainedList.value)
        {
            if (spellAttained.data == data)
            {
                return spellAttained;
            }
        }
        return null;
    }

    /// <summary>
    /// Ends the input lock. It is reached from a level sequence's completion or, when nothing
    /// animates, from the delay Show adds itself.
    /// </summary>
    void CleanUpAfterAnimationSequence()
    {
        itemLevelSequence = null;
        allowInput = true;
    }
    #endregion
}

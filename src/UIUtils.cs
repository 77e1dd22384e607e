/*
 * Helpers shared by the UI for sizing text boxes, fading canvas groups, animating value changes in
 * text, and looking up icons, colors and gradients for elements, spells and item tiers. Most
 * lookups read from the InventoryConfig singleton. The element gradients come from the shared game
 * config instead. The two fade methods chain together: a fade-in always schedules its own
 * fade-out.
 */
using CatQuest.Data;
using DG.Tweening;
using Sigtrap.Relays;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class UIUtils {
    /// <summary>
    /// Only the width changes, to the text's preferred width; for a preferred width of 120 and a
    /// height of 40 the result is (120, 40).
    /// </summary>
    public static void TextRectResize(TextMeshProUGUI text, RectTransform r) {
        r.sizeDelta = new Vector2(text.preferredWidth, r.sizeDelta.y);
    }
    /// <summary>
    /// The object is activated first so the fade is visible. DOKill cancels a pending fade-out from
    /// an earlier call, which would otherwise finish by deactivating the object. With the default
    /// delay the group is shown about 3.5 s: 0.25 s in, 3 s hold, 0.25 s out.
    /// </summary>
    public static void FadeInCanvasGroup(CanvasGroup canvasGroup, Action onFadedIn = null, float delaySeconds = 3) {
        canvasGroup.gameObject.SetActive(true);
        canvasGroup.DOKill();
        canvasGroup.DOFade(1, .25f).SetEase(Ease.OutCubic).OnComplete(() => {
            onFadedIn?.Invoke();
            FadeOutCanvasGroup(canvasGroup, delaySeconds);
        });
    }

    /// <summary>
    /// Calling FadeInCanvasGroup during the delay kills this tween, so the group stays active
    /// instead of being hidden.
    /// </summary>
    public static void FadeOutCanvasGroup(CanvasGroup canvasGroup, float delaySeconds) {
        canvasGroup.DOKill();
        canvasGroup.DOFade(0, .25f).SetEase(Ease.InCubic).SetDelay(delaySeconds).OnComplete(() => {
            canvasGroup.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// The sequence runs on independent update, so it still plays while Time.timeScale is 0.
    /// Timeline: delay, then scale to 1.5 with the color blend and typed text, then scale back over
    /// half the duration. For delay 0.2 and duration 0.4 it lasts 0.8 s. The sequence is returned
    /// so callers can kill or chain it.
    /// </summary>
    public static Sequence AnimateText<T>(ref TextMeshProUGUI text, T value, float duration, float delay, Color fromColor, Color toColor, TweenCallback callback = null) {
        // The start color is applied at once, before the delay, so the text shows fromColor while
        // it waits.
        text.color = fromColor;
        var seq = DOTween.Sequence().SetUpdate(isIndependentUpdate: true);
        seq.AppendInterval(delay);
        seq.Append(text.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), duration).SetEase(Ease.InOutExpo));
        seq.Join(text.DOBlendableColor(toColor, duration));
        seq.Join(text.DOText(value.ToString(), duration, richTextEnabled: true));
        seq.Append(text.transform.DOScale(new Vector3(1f, 1f, 1f), duration * 0.5f).SetEase(Ease.Linear));
        if (callback != null) {
            seq.OnComplete(callback);
        }
        seq.Play();
        return seq;
    }

    /// <summary>
    /// Green and any other unmapped element return null, so callers must handle a missing icon.
    /// </summary>
    public static Sprite GetIconForElement(ElementalType elementalType) {
        var inventoryConfig = InventoryConfig.Instance;
        switch (elementalType) {
            case ElementalType.Fire:
                return inventoryConfig.fireElementIcon;
            case ElementalType.Ice:
                return inventoryConfig.iceElementIcon;
            case ElementalType.Lightning:
                return inventoryConfig.lightningElementIcon;
            case ElementalType.Arcane:
                return inventoryConfig.arcaneElementIcon;
            case ElementalType.Physical:
                return inventoryConfig.physicalElementIcon;
            case ElementalType.Royal:
                return inventoryConfig.royalElementIcon;
        }
        return null;
    }

    /// <summary>
    /// Unmapped elements, Green included, fall back to white.
    /// </summary>
    public static Color GetTextColorForElement(ElementalType elementalType) {
        var inventoryConfig = InventoryConfig.Instance;
        switch (elementalType) {
            case ElementalType.Fire:
                return inventoryConfig.fireElementColor;
            case ElementalType.Ice:
                return inventoryConfig.iceElementColor;
            case ElementalType.Lightning:
                return inventoryConfig.lightningElementColor;
            case ElementalType.Arcane:
                return inventoryConfig.arcaneElementColor;
            case ElementalType.Physical:
                return inventoryConfig.physicalElementColor;
            case ElementalType.Royal:
                return inventoryConfig.royalElementColor;
        }
        return Color.white;
    }

    /// <summary>
    /// Non-friendly spells are colored by their element; friendly spells use their own description
    /// color.
    /// </summary>
    public static Color GetColorForSpellDescription(SpellData data) {
        if (!data.isFriendly) {
            return GetTextColorForElement(data.elementalType);
        }
        return data.spellDescriptionColor;
    }

    public static Sprite GetIconForSpellDescription(SpellData data) {
        if (!data.isFriendly) {
            return GetIconForElement(data.elementalType);
        }

        return data.statIcon;
    }

    /// <summary>
    /// Any tier not listed falls back to the common color, as in GetInventoryBoxForTier below.
    /// </summary>
    public static Color GetTextColorForTier(ItemTier itemTier) {
        switch (itemTier) {
            case ItemTier.Special:
                return InventoryConfig.Instance.itemTierConfig.specialNameTextColor;
            case ItemTier.Legendary:
                return InventoryConfig.Instance.itemTierConfig.legendaryNameTextColor;
            case ItemTier.Common:
            default:
                return InventoryConfig.Instance.itemTierConfig.commonNameTextColor;
        }
    }

    public static Sprite GetInventoryBoxForTier(ItemTier itemTier) {
        switch (itemTier) {
            case ItemTier.Special:
                return InventoryConfig.Instance.itemTierConfig.specialBox;
            case ItemTier.Legendary:
                return InventoryConfig.Instance.itemTierConfig.legendaryBox;
            case ItemTier.Common:
            default:
                return InventoryConfig.Instance.itemTierConfig.commonBox;
        }
    }

    /// <summary>
    /// Unlike the icon and color lookups, Green has a gradient here. Physical and any unknown
    /// element share the physical gradient.
    /// </summary>
    public static TMP_ColorGradient GetTextColorGradientForElement(ElementalType elementalType) {
        var elementColorGradients = Contexts.sharedInstance.config.gameConfig.value.colorConfigData.elementColorGradients;
        switch (elementalType) {
            case ElementalType.Fire:
                return elementColorGradients.fire;
            case ElementalType.Ice:
                return elementColorGradients.ice;
            case ElementalType.Lightning:
                return elementColorGradients.lightning;
            case ElementalType.Arcane:
                return elementColorGradients.arcane;
            case ElementalType.Royal:
                return elementColorGradients.royal;
            case ElementalType.Green:
                return elementColorGradients.green;
            case ElementalType.Physical:
            default:
                return elementColorGradients.physical;
        }
    }
}

using System;
using System.Collections.Generic;
using CatQuest.Data;
using I2.Loc;
using TMPro;

/// <summary>
/// The game's access to the translations: current language, term lookup and the names and
/// descriptions of the data. A missing translation falls back to the term (or the given default).
/// </summary>
public static class LocalizationHelper
{
    /// <summary>
    /// Raised with the name of the language after SetLanguage.
    /// </summary>
    public static event Action<string> OnLanguageChanged;

    static readonly Dictionary<TMP_Text, string> boundTexts = new Dictionary<TMP_Text, string>();

    /// <summary>
    /// Arabic is the one right-to-left language of the game.
    /// </summary>
    public static bool IsRightToLeft
    {
        get { return LocalizationManager.CurrentLanguageCode == "ar"; }
    }

    /// <summary>
    /// A language that no source holds leaves the current one in place.
    /// </summary>
    public static void SetLanguage(string language)
    {
        LocalizationManager.CurrentLanguage = language;

        foreach (KeyValuePair<TMP_Text, string> bound in boundTexts)
        {
            bound.Key.text = Translate(bound.Value);
            bound.Key.isRightToLeftText = IsRightToLeft;
        }

        OnLanguageChanged?.Invoke(LocalizationManager.CurrentLanguage);
    }

    public static string Translate(this string term)
    {
        return TranslateOrDefault(term, term);
    }

    public static string TranslateOrDefault(string term, string text)
    {
        string translation = string.IsNullOrEmpty(term) ? null : LocalizationManager.GetTranslation(term);
        return string.IsNullOrEmpty(translation) ? text : translation;
    }

    /// <summary>
    /// The translation for text laid out left to right.
    /// </summary>
    public static string TranslateLTR(string term)
    {
        return Translate(term);
    }

    /// <summary>
    /// The translation for text laid out right to left (the text component does the shaping).
    /// </summary>
    public static string TranslateRTL(string term)
    {
        return Translate(term);
    }

    /// <summary>
    /// Shows the term on the text now and again after every language change, until Unbind.
    /// </summary>
    public static void Bind(TMP_Text text, string term)
    {
        boundTexts[text] = term;
        text.text = Translate(term);
        text.isRightToLeftText = IsRightToLeft;
    }

    public static void Unbind(TMP_Text text)
    {
        boundTexts.Remove(text);
    }

    public static string GetSpellName(SpellData spell)
    {
        return Translate(spell.spellName);
    }

    /// <summary>
    /// The term is the spell's name with "_DESC"; a spell without one has an empty description.
    /// </summary>
    public static string GetSpellDescription(SpellData spell)
    {
        return TranslateOrDefault(spell.spellName + "_DESC", string.Empty);
    }

    public static string GetEquipmentName(EquipmentItemData item)
    {
        return TranslateOrDefault(item.itemNameTerm, item.name);
    }

    /// <summary>
    /// The term is "Script/PASSIVE_" and the passive type in capitals, a format for the passive's
    /// value; an item without a passive has an empty description.
    /// </summary>
    public static string GetEquipmentPassiveDescription(EquipmentItemData item)
    {
        PassiveType type = item.passiveAbility.type;
        if (type == PassiveType.None)
        {
            return string.Empty;
        }
        string format = TranslateOrDefault("Script/PASSIVE_" + type.ToString().ToUpperInvariant(), type + " {0}");
        return string.Format(format, item.passiveAbility.intValue);
    }

    public static string GetCharacterName(CharacterData character)
    {
        return TranslateOrDefault(character.characterNameTerm, character.characterName);
    }

    public static string GetQuestTitle(QuestID quest)
    {
        return Translate(quest.title);
    }

    public static string GetSceneTitle(SceneData scene)
    {
        return Translate(scene.GetSceneTitle());
    }

    /// <summary>
    /// Asks for the controllers of two players, in the wording of the platform.
    /// </summary>
    public static string GetControllerWarning()
    {
        Platform platform = Contexts.sharedInstance.config.platform.value;
        bool apple = platform == Platform.iOS || platform == Platform.tvOS || platform == Platform.MacOS;
        return Translate(apple ? "Script/CONTROLLER_PREPARETWOCONTROLLERS_APPLE" : "Script/CONTROLLER_PREPARETWOCONTROLLERS");
    }
}

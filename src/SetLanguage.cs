/*
 * Sets the starting language, taken from saved settings when present and otherwise from the
 * inspector value. It then gives three TextMeshPro font assets a localized fallback font.
 * UpdateFontAssets runs at start and again on every language change. For each font it looks up a
 * term whose translation names the fallback asset, and that asset becomes the single entry of the
 * font's fallback list.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;
using UnityEngine.TextCore.LowLevel;

public class SetLanguage : MonoBehaviour
{
    public string language;
    [SerializeField]
    private TMP_FontAsset chelaFontAsset;
    [SerializeField]
    private TMP_FontAsset germaniaFontAsset;
    [SerializeField]
    private TMP_FontAsset constantineFontAsset;

    /// <summary>
    /// Each list holds one slot that ApplyFallbackFontAsset overwrites on every update, so this
    /// code never adds more than one fallback entry to a font.
    /// </summary>
    private List<TMP_FontAsset> chelaFallback = new List<TMP_FontAsset>() { null };
    private List<TMP_FontAsset> germaniaFallback = new List<TMP_FontAsset>() { null };
    private List<TMP_FontAsset> constantineFallback = new List<TMP_FontAsset>() { null };

    private List<string> AvailableLanguages()
    {
        string source =  LocalizationManager.CurrentLanguage;
        // Sources are loaded only when none are present, before the language list is read.
        if(LocalizationManager.Sources.Count == 0)
		{
            LocalizationManager.UpdateSources();
        }

        return LocalizationManager.GetAllLanguages();
    }

    // Start is called before the first frame update
    void Start()
    {
        LocalizationHelper.OnLanguageChanged += LocalizationHelper_OnLanguageChanged;

        if (Contexts.sharedInstance.framework.hasSavedSettings)
        {
            LocalizationHelper.SetLanguage(Contexts.sharedInstance.framework.savedSettings.value.language);
        }
        else
        {
            LocalizationHelper.SetLanguage(language);
        }

        UpdateFontAssets();
    }

    private void ApplyFallbackFontAsset(string term, TMP_FontAsset asset, List<TMP_FontAsset> fallback)
	{
        string chelaString = LocalizationManager.GetTermTranslation(term);

        fallback[0] = LocalizationManager.GetTranslatedObject<TMP_FontAsset>(chelaString);
        asset.fallbackFontAssetTable = fallback;
    }

    private void LocalizationHelper_OnLanguageChanged(string obj)
    {
        UpdateFontAssets();
    }

    private void UpdateFontAssets()
	{
        ApplyFallbackFontAsset("Asset/ChelaOne-Regular SDF", chelaFontAsset, chelaFallback);
        ApplyFallbackFontAsset("Asset/GermaniaOne-Regular SDF", germaniaFontAsset, germaniaFallback);
        ApplyFallbackFontAsset("Asset/Constantine SDF", constantineFontAsset, constantineFallback);
    }
}

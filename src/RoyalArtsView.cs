/*
 * Shows one royal art's effect value and colors its name and value text. SetData picks spell data
 * from game config by flag and shows the primary effect's value with a percent sign, or "-" when
 * the flag matches neither case. It applies the royal element color in both cases.
 */
using CatQuest;
using CatQuest.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RoyalArtsView : MonoBehaviour
{
    [SerializeField] private Image royalArtImage;
    [SerializeField] private TextMeshProUGUI royalArtName;
    [SerializeField] private TextMeshProUGUI royalArtDescription;
    [SerializeField] private StatIconText effectValueIconText;

    public void SetData(RoyalArtsFlags flag)
    {
        SpellData data = null;
        switch (flag)
        {
            case RoyalArtsFlags.RollAttack:
                data = Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.rollAttack;
                break;
            case RoyalArtsFlags.RoyalSmash:
                data = Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash;
                break;
        }

        if(data != null)
        {
            var effect = data.GetPrimaryEffect();
            // The effect is evaluated with 1 as the last argument, and the result is shown
            // followed by a percent sign.
            var value = Formula.GetSpellEffectValue(effect.value, effect.valuePerLevel, 1);
            effectValueIconText.SetText($"{value}%");
        }
        else
        {
            effectValueIconText.SetText("-");
        }
        var color = SingletonScriptableObject<InventoryConfig>.Instance.royalElementColor;
        royalArtName.color = color;
        effectValueIconText.SetTextColor(color);
    }
}

/*
 * Shows a stat's current value and, when it is nonzero, its upgrade change. Both are formatted as
 * signed numbers or percentages, and the change is colored by its sign.
 */
using CatQuest;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStatViewController : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI originalText;
    [SerializeField]
    TextMeshProUGUI upgradeText;
    public Color positiveColor;
    public Color negativeColor;
    public Image originalIcon;
    public Image upgradeArrow;
    
    public void SetStats(int originalValue, int upgradeValue, bool usePercentageFormat = false)
    {
        // Both values use the same format, chosen by usePercentageFormat.
        string stringFormat = usePercentageFormat ? Utils.plusMinusPercentageStringFormat : Utils.plusMinusStringFormat;
        originalText.text = originalValue.ToString(stringFormat);

        // A zero change hides the upgrade text and arrow; the text is still written below.
        if (upgradeValue == 0)
        {
            upgradeText.gameObject.SetActive(false);
            upgradeArrow.gameObject.SetActive(false);
        }
        else
        {
            upgradeText.gameObject.SetActive(true);
            upgradeArrow.gameObject.SetActive(true);
            // For example, +2 uses positiveColor and -3 uses negativeColor.
            upgradeText.color = upgradeValue > 0 ? positiveColor : negativeColor;
        }

        upgradeText.text = upgradeValue.ToString(stringFormat);
    }
    
    public void SetOriginalValueColor(Color color)
    {
        originalText.color = color;
    }
}

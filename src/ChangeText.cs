/*
 * Shows a signed stat change, hidden at zero and tinted by its sign using the InventoryConfig
 * colors.
 */
using Rewired;
using TMPro;
using UnityEngine;

public class ChangeText : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI textMesh;

    public void SetValue(int change)
    {
        textMesh.enabled = change != 0;
        // Zero takes the negative color but is already hidden by the line above.
        textMesh.color = change > 0 ? SingletonScriptableObject<InventoryConfig>.Instance.positiveValueTextColor : SingletonScriptableObject<InventoryConfig>.Instance.negativeValueTextColor;
        textMesh.text = change.ToString(Constants.Strings.SignedValueStringFormat);
    }
}

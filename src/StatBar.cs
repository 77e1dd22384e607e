/*
 * Bar that shows value out of maxValue as a fill amount, with a label. The label shows
 * overrideText when it is set, otherwise the number. Every setter except SetTextColor and
 * SetNormalizedWidth redraws at once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour
{
    public int value;
    public int maxValue;
    
    [SerializeField] private RectTransform rectTransform;
    [SerializeField] private Image icon;
    [SerializeField] private Image backgroundBar;
    [SerializeField] private Image foregroundBar;
    [SerializeField] private TextMeshProUGUI textMesh;

    private string overrideText;
    
    public void SetValues(int value, int maxValue)
    {
        this.value = value;
        this.maxValue = maxValue;

        UpdateView();
    }

    public void SetText(string text)
    {
        overrideText = text;
        UpdateView();
    }

    public void ClearText()
    {
        // An empty override makes the label show the number again.
        overrideText = string.Empty;
        UpdateView();
    }

    public void SetTextColor(Color color)
    {
        textMesh.color = color;
    }

    public void SetNormalizedWidth(float value)
    {
        // Sets the right anchor as a fraction of the parent's width.
        rectTransform.anchorMax = new Vector2(value, 0.5f);
    }
    
    private void UpdateView()
    {
        // For example, 30 of 120 fills 0.25. Clamp01 caps the fill at 1, so a positive value with
        // a maxValue of 0 fills the bar.
        foregroundBar.fillAmount = Mathf.Clamp01((float)value / (float)maxValue);
        
        textMesh.text = !string.IsNullOrEmpty(overrideText) ?
            overrideText : value.ToString();
    }
}

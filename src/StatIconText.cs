/*
 * Icon-and-text pair used for stat rows. Its setters write straight to the image and the text
 * mesh, and IsRightToLeft reads and writes the text mesh's own flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StatIconText : MonoBehaviour
{
    public bool IsRightToLeft
    {
        get => textMesh.isRightToLeftText;
        set => textMesh.isRightToLeftText = value;
    }
    
    [SerializeField] private Image icon;
    [SerializeField] public TextMeshProUGUI textMesh;

    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }

    public void SetText(string text)
    {
        textMesh.text = text;
    }

    public void SetTextColor(Color color)
    {
        textMesh.color = color;
    }
}

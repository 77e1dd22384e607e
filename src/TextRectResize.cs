/*
 * Widens or narrows r to the text's preferred width, keeping r's height.
 */
using UnityEngine;
using TMPro;

public class TextRectResize : MonoBehaviour
{
    public TextMeshProUGUI text;
    public RectTransform r;
    public void Resize()
    {
        r.sizeDelta = new Vector2(text.preferredWidth, r.sizeDelta.y);
    }
}

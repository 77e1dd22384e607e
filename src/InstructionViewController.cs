/*
 * Sets an instruction's text and shows or hides its hint image. Other code fades it through
 * canvasGroup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InstructionViewController : MonoBehaviour
{
    public Image hint;
    public TextMeshProUGUI text;

    public CanvasGroup canvasGroup;

    public void SetText(string message, bool showHint = false)
    {
        this.text.text = message;
        hint.gameObject.SetActive(showHint);
    }
}

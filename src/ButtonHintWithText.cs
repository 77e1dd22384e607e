/*
 * Shows or hides a button hint together with its text label by enabling or disabling the text
 * renderer.
 */
using TMPro;
using UnityEngine;

public class ButtonHintWithText : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI textMesh;
    [SerializeField] ButtonHint buttonHint;

    public void Show()
    {
        textMesh.enabled = true;
        buttonHint.Show();
    }

    public void Hide()
    {
        textMesh.enabled = false;
        buttonHint.Hide();
    }
}

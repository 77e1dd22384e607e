/*
 * MonoBehaviour exposing a user panel object, an XboxPrompt reference and an IsOptionsMenuShown
 * flag whose setter only stores the value.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Assertions;

public class XboxAdditionalPanel : MonoBehaviour
{
    public GameObject userPanel;
    private TextMeshProUGUI userText;
    private Animator userAnimator;
    private bool m_menuShowed = false;
    public bool IsOptionsMenuShown
    {
        get { return m_menuShowed; }
        set
        {
            m_menuShowed = value;
        }
    }

    public XboxPrompt xboxPrompt;
}

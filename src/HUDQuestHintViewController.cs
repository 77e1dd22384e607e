/*
 * Shows a quest hint with a main or side quest icon and fades it in and out. SetData must come
 * before Show: it sets the text and icon and records whether the text is non-empty. Show does
 * nothing for an empty hint or for one already shown.
 */
using DG.Tweening;
using Gardaro.Localization;
using UnityEngine;
using UnityEngine.UI;

public class HUDQuestHintViewController : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    
    [SerializeField]
    private TMPro.TextMeshProUGUI textMesh;

    [SerializeField]
    private Animation animation;
    
    [SerializeField]
    private AnimationClip showAnimationClip;

    [SerializeField]
    private CanvasGroup canvasGroup;
    
    [SerializeField]
    private Sprite mainQuestMetaIcon;

    [SerializeField]
    private Sprite sideQuestMetaIcon;

    public bool IsShown { get; private set; }
    
    private bool willShowQuestHint = false;

    public void Initialize()
    {
        this.gameObject.SetActive(false);
        IsShown = false;
    }
    
    public void TearDown()
    {
        this.gameObject.SetActive(false);
        IsShown = false;
    }

    public void SetData(string text, bool isMainQuest)
    {
        textMesh.SetTranslatedText(text);
        icon.sprite = isMainQuest ? mainQuestMetaIcon : sideQuestMetaIcon;
        // Resizes the image to the chosen sprite's own size.
        icon.SetNativeSize();
        
        willShowQuestHint = !string.IsNullOrEmpty(text);
    }
    
    public void Show()
    {
        if (IsShown || !willShowQuestHint)
        {
            return;
        }

        this.gameObject.SetActive(true);

        canvasGroup.DOKill();
        canvasGroup.DOFade(1, 0.5f);
        
        IsShown = true;
    }

    public void Hide()
    {
        // Hide only fades the canvas group to 0 and leaves the object active; Show activates it
        // and fades it back up.
        canvasGroup.DOKill();
        canvasGroup.DOFade(0, 0.5f);
        
        IsShown = false;
    }
}

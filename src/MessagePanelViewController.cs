/*
 * Shows a list of message pages one at a time, typing each page out by tweening TextMeshPro's
 * maxVisibleCharacters. SetData or SetDataForTutorial loads the pages and starts page 0. Show
 * scales the box in from zero. Submit or a left click calls Next: a first press finishes the
 * typing, and a later press moves to the next page or, on the last page, hides the panel.
 * Initialize must run first, since it caches the config context used for all show, hide and typing
 * timings.
 */
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using Entitas;
using Gardaro.Localization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MessagePanelViewController : BasePanelViewController, IPointerClickHandler
{
    public TextMeshProUGUI message;
    public Image image;
    [SerializeField] Image panel;
    [SerializeField] StaticAnimation arrow;
    [SerializeField] RectTransform messageBoxTransform;

    /// <summary>
    /// Becomes true only when the scale-in completes, and false as soon as hiding starts. Next is
    /// ignored outside that window.
    /// </summary>
    bool isShowing;
    Vector3 desiredScale = Vector3.one;
    Tween tween;

    List<string> messageList = new List<string>();
    int index;
    bool ended;

    /// <summary>
    /// A realtimeSinceStartup value. A press before this time is consumed without advancing.
    /// </summary>
    float timeAfterWhichPlayerCanNext;

    ConfigContext configContext;

    [SerializeField]
    private ButtonHint buttonHint;
    private int actionId;
    private bool usesButtonHint;

    public void Initialize()
    {
        baseCanvas.enabled = false;
        baseCanvasGroup.alpha = 0.0f;
        baseCanvasGroup.interactable = false;

        float desiredScalar = Contexts.sharedInstance.config.cameraPreset.value.uiScales.panels;
        // Only scale factors above 1 enlarge the box. Smaller values leave it at scale 1.
        if (desiredScalar > 1.0f)
        {
            desiredScale = Vector3.one * desiredScalar;
        }

        configContext = Contexts.sharedInstance.config;
    }

    void ShowAnimation(System.Action onShow = null)
    {
        arrow.StartAnimation();

        messageBoxTransform.localScale = Vector3.zero;
        messageBoxTransform.DOKill();
        messageBoxTransform.DOScale(desiredScale, configContext.gameConfig.value.panelSystemData.messagePanelShowTime).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            onShow?.Invoke();
            isShowing = true;
        });
    }

    void HideAnimation(System.Action onHide = null)
    {
        isShowing = false;
        messageBoxTransform.DOKill();

        arrow.EndAnimation();
        messageBoxTransform.DOScale(Vector3.zero, configContext.gameConfig.value.panelSystemData.messagePanelHideTime).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(()=>
        {
            onHide?.Invoke();
        });
    }

    /// <summary>
    /// The messages array must hold at least one entry, because page 0 is read at once. This
    /// overload clears any tutorial button hint.
    /// </summary>
    public void SetData(string[] messages, Sprite sprite = null)
    {
        messageList.Clear();
        messageList.AddRange(messages);
        index = 0;
        ended = false;

        image.sprite = sprite;
        usesButtonHint = false;
        actionId = -1;

        SetData(messageList[index]);
    }

    /// <summary>
    /// Same as SetData, but keeps a button hint for the given action id visible on every page.
    /// </summary>
    public void SetDataForTutorial(string[] messages, int actionId, Sprite sprite = null)
    {
        messageList.Clear();
        messageList.AddRange(messages);
        index = 0;
        ended = false;

        image.sprite = sprite;
        usesButtonHint = true;
        this.actionId = actionId;

        SetData(messageList[index]);
    }

    void SetData(string message)
    {
        image.gameObject.SetActive(image.sprite != null);

        // With no sprite the text is aligned to the top-left, or top-right for right-to-left
        // languages. With a sprite it is centered.
        if (image.sprite == null)
        {
            this.message.alignment = LocalizationHelper.IsRightToLeft ? TextAlignmentOptions.TopRight : TextAlignmentOptions.TopLeft;
        }
        else
        {
            this.message.alignment = TextAlignmentOptions.Center;
        }

        this.message.SetTranslatedText(message);
        this.message.maxVisibleCharacters = 0;

        // The mesh is rebuilt so the rendered width reflects the new text. Typing time is that
        // width divided by 300, as a share of messagePanelDisplayTime. Lerp clamps it, so a
        // 150-wide page takes half the display time and a 600-wide page takes the full time.
        TMP_TextInfo textInfo = this.message.GetTextInfo(this.message.text);
        this.message.ForceMeshUpdate();
        Vector2 textSize = this.message.GetRenderedValues();
        float time = Mathf.Lerp(0.0f, configContext.gameConfig.value.panelSystemData.messagePanelDisplayTime, textSize.x / 300.0f);

        tween = this.message.DOMaxVisibleCharacters(textInfo.characterCount, time).SetEase(Ease.Linear).SetUpdate(true);
        // When typing finishes, this records whether the last page is shown and opens a short
        // delay before the next press counts.
        tween.OnComplete(() =>
        {
            ended = index == messageList.Count - 1;
            timeAfterWhichPlayerCanNext = Time.realtimeSinceStartup + configContext.gameConfig.value.panelSystemData.textDisplayEndingInputWindow;
        });

        if (usesButtonHint)
        {
            buttonHint.SetValues(0, actionId);
            buttonHint.UpdateView(-1, true);
        }

        buttonHint.gameObject.SetActive(usesButtonHint);
    }

    void Next()
    {
        if (!isShowing)
        {
            return;
        }

        // A press during typing jumps the tween to its end with Kill(true), which still runs its
        // OnComplete. The delay is then zeroed so the following press advances at once.
        if (tween.IsPlaying() && tween.ElapsedPercentage() < 1.0f)
        {
            tween.Kill(true);
            timeAfterWhichPlayerCanNext = 0.0f;
        }
        else
        {
            if (Time.realtimeSinceStartup > timeAfterWhichPlayerCanNext)
            {
                ended = index == messageList.Count - 1;

                if (!ended)
                {
                    index++;
                    SetData(messageList[index]);

                    Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.pageChangedSFX);
                }
                else
                {
                    Hide();
                }

                // Played on every accepted press, whether it turns the page or hides the panel.
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
            }
            else
            {
                // A press inside the delay window only clears the window, so the next press
                // advances.
                timeAfterWhichPlayerCanNext = 0.0f;
                return;
            }
        }
    }

    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(configContext.gameConfig.value.messagePanelAppearSFX);
        ShowAnimation();
        baseCanvas.enabled = true;
    }

    public override void Hide()
    {
        HideAnimation();
        base.Hide();
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        if (action == UIInputActions.Submit)
        {
            Next();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Next();
        }
    }
}

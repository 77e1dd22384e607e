/*
 * Drives a full-screen panel that steps through a list of messages, fading each one out and the
 * next one in when the player clicks or submits. SetData loads the list and sets the first
 * message's alpha to zero, and Show then fades it in, so SetData is expected to run before Show.
 * Each advance first completes any fade still running, then moves to the next message, and hides
 * the panel after the last one. Once the panel is hidden, input is ignored until Show runs again.
 */
using Entitas;
using DG.Tweening;
using Gardaro;
using Gardaro.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FullScreenDialogPanelViewController : BasePanelViewController, IPointerClickHandler
{
    [SerializeField]
    private TextMeshProUGUI message;
    [SerializeField]
    private StaticAnimation arrow;
    [SerializeField]
    private float textIn;
    [SerializeField]
    private float textOut;

    private int messageIndex;
    private string[] messages;
    /// <summary>
    /// True while a fade in or out is running. Next uses it to finish the fade instead of
    /// advancing.
    /// </summary>
    private bool isAnimating;
    private bool hidden;

    [SerializeField]
    private Image arrowImage;

    public void SetData(string[] messages)
    {
        // A null list is ignored, leaving any earlier messages and index in place.
        if (messages == null)
        {
            return;
        }

        this.messageIndex = 0;
        this.messages = messages;

        message.SetTranslatedText(messages[0]);
        message.alpha = 0;
    }

    private void Next()
    {
        if (hidden)
        {
            return;
        }

        // The button sound plays on every accepted advance, including one that only completes a
        // fade.
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);

        if (isAnimating && messages != null)
        {
            EndMessageAnimation();
            return;
        }

        if (messages != null)
        {
            messageIndex++;
            // Past the last message the list is cleared, so a later Next with no messages just
            // hides the panel.
            if (messageIndex >= messages.Length)
            {
                messageIndex = 0;
                messages = null;
                Hide();
                return;
            }
            DoNextMessageAnimationSequence();
        }
        else
        {
            Hide();
        }
    }

    private void EndMessageAnimation()
    {
        this.message.DOKill();

        message.SetTranslatedText(messages[messageIndex]);
        message.alpha = 1.0f;

        isAnimating = false;
    }

    private void DoNextMessageAnimationSequence()
    {
        isAnimating = true;

        message.DOFade(0.0f, textOut).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
        {
            // Literal backslash-n pairs in the message are turned into line breaks before it is
            // shown.
            message.SetTranslatedText(this.messages[this.messageIndex].Replace("\\n", "\n"));
            DoMessageFadeIn();
        });
    }

    private void DoMessageFadeIn()
    {
        isAnimating = true;

        this.message.DOFade(1.0f, textIn).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
        {
            this.isAnimating = false;
        });

    }

    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.fullscreenMessagePanelAppearSFX);
        this.baseCanvas.enabled = true;
        this.arrow.StartAnimation();
        this.DoMessageFadeIn();
        this.hidden = false;

        // The arrow starts fully transparent and fades in over fadeTime alongside the first
        // message.
        this.arrowImage.SetAlpha(0);
        this.arrowImage.DOFade(1, fadeTime).SetUpdate(isIndependentUpdate: true);
    }

    public override void Hide()
    {
        base.Hide();
        this.message.DOFade(0.0f, fadeTime).SetUpdate(isIndependentUpdate: true);
        this.arrow.EndAnimation();
        hidden = true;
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        if (action == UIInputActions.Submit || action == UIInputActions.Cancel)
        {
            // Submit and Cancel both advance the dialog. Other actions are ignored.
            Next();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            this.Next();
        }
    }
}

using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Yes/no panel. Each answer hides the panel and reaches the callbacks added since the last
/// answer, once.
/// </summary>
public class ConfirmationPanelViewController : BasePanelViewController
{
    [SerializeField] private Button yesButton;
    [SerializeField] private Button noButton;
    [SerializeField] private TextMeshProUGUI messageText;
    [SerializeField] private GameObject questGroup;
    [SerializeField] private TextMeshProUGUI questTitleText;
    [SerializeField] private TextMeshProUGUI questLevelText;

    private System.Action<bool> confirmationCallback;
    private int listeningPlayerID = -1;

    /// <summary>
    /// Starts hidden; pair with Teardown, which removes the button listeners added here.
    /// </summary>
    public void Initialize()
    {
        baseCanvas.enabled = false;
        baseCanvasGroup.alpha = 0f;
        baseCanvasGroup.interactable = false;

        yesButton.OnPointerClickAsRelay().AddListener(yesButton_OnPointerClick);
        noButton.OnPointerClickAsRelay().AddListener(noButton_OnPointerClick);
    }

    public void Teardown()
    {
        yesButton.OnPointerClickAsRelay().RemoveListener(yesButton_OnPointerClick);
        noButton.OnPointerClickAsRelay().RemoveListener(noButton_OnPointerClick);
    }

    /// <summary>
    /// A listeningPlayerID of -1 takes input from either player.
    /// </summary>
    public void SetData(string message, int listeningPlayerID = -1)
    {
        this.listeningPlayerID = listeningPlayerID;
        messageText.text = message;
        questGroup.SetActive(false);
    }

    public void SetDataForQuest(string message, string title, int level)
    {
        listeningPlayerID = -1;
        messageText.text = message;
        questGroup.SetActive(true);
        questTitleText.text = title;
        questLevelText.text = level.ToString();
    }

    /// <summary>
    /// With replaceExisting the callback takes the place of those added before it.
    /// </summary>
    public void AddConfirmationCallback(System.Action<bool> callback, bool replaceExisting = false)
    {
        confirmationCallback = replaceExisting ? callback : confirmationCallback + callback;
    }

    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);
        baseCanvas.enabled = true;
        Contexts.sharedInstance.input.ShowCursor();
    }

    public override void Hide()
    {
        base.Hide();
        Contexts.sharedInstance.input.HideCursor();
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode()
            && listeningPlayerID != -1
            && playerID != listeningPlayerID)
        {
            return;
        }

        switch (action)
        {
            case UIInputActions.Submit:
                Answer(true);
                break;
            case UIInputActions.Cancel:
                Answer(false);
                break;
        }
    }

    private void yesButton_OnPointerClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left) Answer(true);
    }

    private void noButton_OnPointerClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left) Answer(false);
    }

    /// <summary>
    /// Hides and takes the callbacks before they run, so a callback may show the panel again.
    /// </summary>
    private void Answer(bool yes)
    {
        Hide();
        System.Action<bool> callbacks = confirmationCallback;
        confirmationCallback = null;
        callbacks?.Invoke(yes);
    }
}

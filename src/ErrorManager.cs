/*
 * Shows a modal message panel for a missing-save or file-write error while the game is paused.
 * Each public Show method first fully pauses the game, pushes the UI input state and fills the
 * shared one-slot message array. ShowMessagePanel then fades the panel in and registers this
 * object for UI input. The panel's close callback runs HideMessagePanel, which undoes those steps.
 * While the panel is visible, Update turns left clicks under a locked cursor into panel clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ErrorManager : SingletonMonoBehaviour<ErrorManager>, IUIInputListener
{
    [SerializeField]
    private MessagePanelViewController messagePanel;

    /// <summary>
    /// Single reused slot; each Show call overwrites index 0 before the array is passed to the
    /// panel.
    /// </summary>
    private string[] messages = new string[1];

    protected void Awake()
    {
        messagePanel.Initialize();
        // The hide callback is invoked straight away, with no delay added here; the fade-out is
        // handled by HideMessagePanel.
        messagePanel.OnHidePanel.AddListener((_, hidePanelCallback) =>
        {
            hidePanelCallback();
        });
        messagePanel.baseCanvas.enabled = false;
    }

    private PointerEventData clickEventData = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };

    public void ShowNoConnection()
    {
        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
        messages[0] = LocalizationHelper.Translate("Script/TVOS_SAVEDATANOTFOUND");
        ShowMessagePanel(messages);
    }

	public void ShowErrorPrompt()
	{
		Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
		messages[0] = LocalizationHelper.Translate("Script/FILE_ERROR_WRITE");
		ShowMessagePanel(messages);
	}

    private void ShowMessagePanel(string[] messages)
    {
        messagePanel.baseCanvas.enabled = true;
        messagePanel.baseCanvasGroup.alpha = 0f;
        // SetUpdate(true) runs the fade on unscaled time, so it still plays while the full pause
        // is in effect.
        messagePanel.baseCanvasGroup.DOFade(1f, 0.25f).SetUpdate(true);
        messagePanel.SetData(messages, null);
        messagePanel.AddPanelCloseCallback(HideMessagePanel);
        messagePanel.Show();
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
    }

    private void HideMessagePanel()
    {
        messagePanel.baseCanvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            messagePanel.baseCanvas.enabled = false;
        });

        // Reverses the Show path: listener removed, UI input state popped, then unpaused, so each
        // push and pause stays matched.
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
        Contexts.sharedInstance.gameState.CreateUnpauseCommand();
    }

    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        messagePanel.ProcessInput(playerID, action);
    }

    void Update()
    {
        if (!messagePanel.baseCanvas.enabled)
        {
            return;
        }
        
        if(Cursor.lockState == CursorLockMode.Locked && Input.GetMouseButtonDown(0))
        {
            messagePanel.OnPointerClick(clickEventData);
        }
    }
}

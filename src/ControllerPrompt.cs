/*
 * Shows a modal box that either waits for a controller to be assigned to a player or shows a
 * warning until it is dismissed. ShowAssignmentPrompt stores a result callback and scales the box
 * in, and the GetInput coroutine then polls the system player each frame. Assign or
 * CancelAssignment calls ControllerManager.EndAssignment and reports true or false.
 * ShowControllerWarning follows the same fade and scale path but runs GetInputForMessage, which
 * only waits for a dismiss and then calls its callback. Hide fades everything out and resets the
 * box scale for the next opening.
 */
using System.Collections;
using DG.Tweening;
using Gardaro.Inventory.Configuration;
using Gardaro.Players;
using Gardaro.Platforms;
using Entitas.Unity;
using Rewired;
using Sigtrap.Relays;
using Gardaro.Audio;
using UnityEngine;
using UnityEngine.Events;
using Gardaro.Localization;
using TMPro;

public class ControllerPrompt : MonoBehaviour
{
    public Relay OnAssignmentStart = new Relay();
    public Relay OnAssignmentEnd = new Relay();
    public Relay OnAssignmentCancel = new Relay();

	[SerializeField] Canvas canvas;
	[SerializeField] CanvasGroup canvasGroup;

	//controller
	[SerializeField] Transform messageBoxTransform;
	[SerializeField] TextMeshProUGUI messageBoxText;
	[SerializeField] ButtonHint submitButtonHint;
	[SerializeField] BackButton backButton;
    [SerializeField] private StaticAnimation arrowAnimation;
    private int assigningPlayer = 1; // cancelで指定するプレイヤーが変更されないためここも1で初期化
    /// <summary>
    /// Non-null only while an assignment prompt is open; ShowPrompt and CancelAssignment check it
    /// to tell whether one is in progress.
    /// </summary>
    private System.Action<bool> assignmentCompleteCallback;
    private System.Action warningCompleteCallback;

	/// <summary>
	/// Starts fully hidden with the box at zero scale, so the first opening animates from nothing.
	/// </summary>
	void Awake() {
		canvasGroup.alpha = 0f;
		canvas.enabled = false;
		messageBoxTransform.localScale = Vector3.zero;
    }

    /// <summary>
    /// The back button cancels only while this component is enabled.
    /// </summary>
    void OnEnable() 
    {
        backButton.OnMenuItemSubmit.AddListener(CancelAssignment);
    }

    void OnDisable()
    {
        backButton.OnMenuItemSubmit.RemoveListener(CancelAssignment);
    }

    void StartAssignment()
    {
        ControllerManager.Instance.StartAssignment();
        StartCoroutine(GetInput());
    }

    /// <summary>
    /// Binds whichever controller the system player saw last to player assigningPlayer, ends
    /// assignment mode, reports true and stops the polling coroutine. It is called from inside
    /// GetInput, which then breaks.
    /// </summary>
    void Assign() {

        // Get the controller that was activated
        var controller = ReInput.players.GetSystemPlayer().controllers.GetLastActiveController();

        // Assign to the currently assigning player
        var player = ReInput.players.GetPlayer(assigningPlayer);

        ControllerManager.Instance.AssignControllerToPlayer(player, controller);

        ControllerManager.Instance.EndAssignment();

        assignmentCompleteCallback(true);
        assignmentCompleteCallback = null;

        StopAllCoroutines();
    }

    /// <summary>
    /// Also reachable from the back button while the prompt is not open, in which case it does
    /// nothing. Like Assign, the callback is cleared here.
    /// </summary>
    void CancelAssignment() {
        if (assignmentCompleteCallback == null) return;

        ControllerManager.Instance.EndAssignment();
        
        // The field is cleared before the call, so if the callback leads back here, for example
        // through the back button, the null check returns at once.
        var callback = assignmentCompleteCallback;
        assignmentCompleteCallback = null;
        callback(false);

        StopAllCoroutines();
    }

	/// <summary>
	/// Returns the controller of the first current input source for the action that is a keyboard,
	/// mouse or joystick, and null if there is no such source.
	/// </summary>
	Controller GetControllerGeneratingAction(int actionId) {
		var sources = ReInput.players.GetSystemPlayer().GetCurrentInputSources(actionId);
		foreach (var data in sources)
		{
			if (data.controllerType == ControllerType.Keyboard || data.controllerType == ControllerType.Mouse)
			{
				return data.controller;
			}
			else if (data.controllerType == ControllerType.Joystick)
			{
				return data.controller;
			}
		}

		return null;
	}

    IEnumerator GetInput()
    {
        Debug.Log("Start listening for button presses...");

        var player = ReInput.players.GetSystemPlayer();
		// Enables the system player's maps in category 2 for the length of the polling loop; they
		// are all disabled again when the loop exits.
		player.controllers.maps.SetMapsEnabled(true, 2);

        while (true)
        {
            // Cancel is checked first, so a press that maps to both cancel and another action
            // cancels.
            var cancelActionId = PS4Utility.GetCancelActionId();
            if (player.GetButtonDown(cancelActionId))
            {
                Debug.Log("ControllerPrompt::Cancel");
                CancelAssignment();
                break;
            }

            var platform = Contexts.sharedInstance.config.platform.value;
            // On desktop any button on any device assigns; on other platforms only the submit
            // action does.
            if (platform == Platform.Windows || platform == Platform.MacOS)
            {
                if (player.GetAnyButtonDown())
                {
                    Debug.Log("ControllerPrompt::AnyButtonDown");
                    Assign();
                    break;
                }
            }
            else
            {
                var submitActionId = PS4Utility.GetSubmitActionId();
                if (player.GetButtonDown(submitActionId))
                {
                    Assign();
                    break;
                }
            }
            
            yield return null;
        }

		player.controllers.maps.SetAllMapsEnabled(false);
	}

    /// <summary>
    /// The stored callback later receives true from Assign or false from CancelAssignment.
    /// </summary>
    public void ShowAssignmentPrompt(System.Action<bool> onCompleteCallback)
    {
        assignmentCompleteCallback = onCompleteCallback;

		canvas.enabled = true;

		canvasGroup.DOKill();
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(true);

        arrowAnimation.StartAnimation();
		ShowPrompt();
	}

    /// <summary>
    /// The back button is hidden on this path, so the warning can be dismissed only through
    /// GetInputForMessage.
    /// </summary>
    public void ShowControllerWarning(string message, System.Action onCompleteCallback)
	{
        warningCompleteCallback = onCompleteCallback;

		canvas.enabled = true;

		canvasGroup.DOKill();
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(true);

        arrowAnimation.StartAnimation();
		submitButtonHint.Hide();
		ShowMessage(message);
	}
    
	/// <summary>
	/// The canvas and scale are reset only once the 0.25 s fade completes.
	/// </summary>
	public void Hide()
	{
		canvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(() => {
			canvas.enabled = false;
			canvasGroup.alpha = 0f;
			messageBoxTransform.localScale = Vector3.zero;
		});

        arrowAnimation.EndAnimation();
    }

	/// <summary>
	/// Picks the PC or console text and shows the submit hint only on consoles.
	/// </summary>
	void ShowPrompt() {

        var platform = Contexts.sharedInstance.config.platform.value;
        var isPC = (platform == Platform.Windows || platform == Platform.MacOS);

		messageBoxText.Translate(isPC ? "Script/COOP_ASSIGNMENT_PC" : "Script/COOP_ASSIGNMENT_CONSOLE_FORMAT");
        if (isPC)
		{
			submitButtonHint.Hide();
		}
        else
        {
            submitButtonHint.Show();
        }


		messageBoxTransform.localScale = Vector3.zero;
		messageBoxTransform.DOKill();
		messageBoxTransform.DOScale(1, 0.25f)
			.SetEase(Ease.OutBack)
			.SetUpdate(true)
			.OnComplete(() => {
				// Polling starts only if the prompt was not cancelled during the 0.25 s scale-in.
				if (assignmentCompleteCallback != null) StartAssignment();
			});

		backButton.UpdateView();
		backButton.gameObject.SetActive(true);

		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
	}

	/// <summary>
	/// Same pop-in as ShowPrompt, but the message is taken as given and the back button is hidden.
	/// </summary>
	void ShowMessage(string message) {
		messageBoxText.SetTranslatedText(message);
		messageBoxTransform.localScale = Vector3.zero;
		messageBoxTransform.DOKill();
		messageBoxTransform.DOScale(1, 0.25f)
			.SetEase(Ease.OutBack)
			.SetUpdate(true)
			.OnComplete(() => {
				StartCoroutine(GetInputForMessage());
			});

		backButton.UpdateView();
		backButton.gameObject.SetActive(false);

		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
	}

	/// <summary>
	/// Brackets the wait with ControllerManager StartAssignment/EndAssignment. Submit, cancel and a
	/// left mouse click all end the wait in the same way, and the callback is told nothing about
	/// which one it was.
	/// </summary>
	IEnumerator GetInputForMessage()
	{
        ControllerManager.Instance.StartAssignment();

        var player = ReInput.players.GetSystemPlayer();
		player.controllers.maps.SetMapsEnabled(true, 2);

		while (true)
		{
			var submitActionId = PS4Utility.GetSubmitActionId();
            if (player.GetButtonDown(submitActionId))
            {
                break;
            }

            var cancelActionId = PS4Utility.GetCancelActionId();
			if (player.GetButtonDown(cancelActionId) || Input.GetMouseButtonDown(0))
			{
                break;
			}

			yield return null;
		}

		player.controllers.maps.SetAllMapsEnabled(false);

        ControllerManager.Instance.EndAssignment();

        // Invoked before the field is cleared, so ShowControllerWarning must have supplied a
        // non-null callback.
        warningCompleteCallback();
        warningCompleteCallback = null;

        StopAllCoroutines();
    }
}

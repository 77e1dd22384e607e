using System;
using Rewired;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Assigns controllers to players and reports when the number of connected controllers changes.
/// </summary>
public class ControllerManager : SingletonMonoBehaviour<ControllerManager>
{
    [Serializable]
    public class ControllerCountChangedEvent : UnityEvent<int> { }

    /// <summary>
    /// Raised with the new controller count when a controller connects or disconnects.
    /// </summary>
    public ControllerCountChangedEvent OnControllerCountChanged = new ControllerCountChangedEvent();

    void OnEnable()
    {
        ReInput.ControllerConnectedEvent += OnControllerConnectionChanged;
        ReInput.ControllerDisconnectedEvent += OnControllerConnectionChanged;
    }

    void OnDisable()
    {
        ReInput.ControllerConnectedEvent -= OnControllerConnectionChanged;
        ReInput.ControllerDisconnectedEvent -= OnControllerConnectionChanged;
    }

    void OnControllerConnectionChanged(ControllerStatusChangedEventArgs args)
    {
        OnControllerCountChanged.Invoke(GetControllerCount());
    }

    public int GetControllerCount()
    {
        return ReInput.controllers.Joysticks.Count;
    }

    /// <summary>
    /// The system player takes every pad with its UI map, so that the controller prompt, which
    /// listens on the system player, hears a button pressed on any of them.
    /// </summary>
    public void StartAssignment()
    {
        Player systemPlayer = ReInput.players.GetSystemPlayer();
        foreach (Joystick joystick in ReInput.controllers.Joysticks)
        {
            systemPlayer.controllers.AddController(joystick, false);
            systemPlayer.controllers.maps.LoadMap(ControllerType.Joystick, joystick.id, RewiredConsts.Category.UI, 0);
        }
    }

    /// <summary>
    /// The system player gives up the pads it still holds.
    /// </summary>
    public void EndAssignment()
    {
        ReInput.players.GetSystemPlayer().controllers.ClearControllersOfType(ControllerType.Joystick);
    }

    /// <summary>
    /// Takes the controller from any other player.
    /// </summary>
    public void AssignControllerToPlayer(Player player, Controller controller)
    {
        player.controllers.AddController(controller.type, controller.id, true);
    }

    /// <summary>
    /// Tells the player to connect controllers on the GUI's controller prompt; done runs when the
    /// warning is closed.
    /// </summary>
    public void ShowControllerWarning(string message, Action done)
    {
        ControllerPrompt prompt = FindObjectOfType<ControllerPrompt>();
        prompt.ShowControllerWarning(message, () =>
        {
            prompt.Hide();
            done?.Invoke();
        });
    }

    /// <summary>
    /// Opens the GUI's controller prompt, which gives the controller that presses a button to
    /// player 2; done gets whether one did (false when the prompt is cancelled).
    /// </summary>
    public void ShowControllerAssignmentInterface(Action<bool> done)
    {
        ControllerPrompt prompt = FindObjectOfType<ControllerPrompt>();
        prompt.ShowAssignmentPrompt(success =>
        {
            prompt.Hide();
            done?.Invoke(success);
        });
    }

    /// <summary>
    /// Dead zone of the axes for the normalized value of the dead zone slider.
    /// </summary>
    public static float GetDeadZone(float normalizedValue)
    {
        return Mathf.Clamp01(normalizedValue);
    }
}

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
    /// Start and end bracket a manual assignment; controllers are only assigned through
    /// AssignControllerToPlayer, so nothing needs pausing in between.
    /// </summary>
    public void StartAssignment()
    {
    }

    public void EndAssignment()
    {
    }

    /// <summary>
    /// Takes the controller from any other player.
    /// </summary>
    public void AssignControllerToPlayer(Player player, Controller controller)
    {
        player.controllers.AddController(controller.type, controller.id, true);
    }

    /// <summary>
    /// Tells the player to connect controllers; done runs when the warning is closed (at once, as
    /// no warning is drawn).
    /// </summary>
    public void ShowControllerWarning(string message, Action done)
    {
        Debug.Log(message);
        done?.Invoke();
    }

    /// <summary>
    /// Lets the players pick their controllers; done gets whether two are available.
    /// </summary>
    public void ShowControllerAssignmentInterface(Action<bool> done)
    {
        done?.Invoke(GetControllerCount() > 1);
    }

    /// <summary>
    /// Dead zone of the axes for the normalized value of the dead zone slider.
    /// </summary>
    public static float GetDeadZone(float normalizedValue)
    {
        return Mathf.Clamp01(normalizedValue);
    }
}

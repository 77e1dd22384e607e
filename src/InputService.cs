/*
 * Initialize subscribes this component's handlers to Rewired's controller connected and
 * disconnected events; each call adds another subscription.
 */
using Rewired;
using UnityEngine;

public class InputService : MonoBehaviour
{
    public void Initialize()
    {
        ReInput.ControllerConnectedEvent += ReInput_ControllerConnectedEvent;
        ReInput.ControllerDisconnectedEvent += ReInput_ControllerDisconnectedEvent;
    }

    private void ReInput_ControllerConnectedEvent(ControllerStatusChangedEventArgs obj)
    {
    }

    private void ReInput_ControllerDisconnectedEvent(ControllerStatusChangedEventArgs obj)
    {
    }
}

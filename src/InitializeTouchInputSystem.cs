/*
 * Drives TouchKit by hand for the touch input feature. Automatic touch updates are turned off at
 * construction. Each frame, touches are updated before the bridge executes.
 */
using Entitas;
using UnityEngine;
using Rewired;

public class InitializeTouchInputSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    Contexts contexts;

    public InitializeTouchInputSystem(Contexts contexts)
    {
        this.contexts = contexts;

        TouchKit.instance.shouldAutoUpdateTouches = false;
    }

    public void Initialize()
    {
        contexts.input.touchKitBridge.value.Initialize();

        // Touch mode turns off Rewired keyboard and mouse, which console Initialize turns back on.
        ReInput.controllers.Keyboard.enabled = false;
        ReInput.controllers.Mouse.enabled = false;
    }

    public void Execute()
    {
        TouchKit.updateTouches();
        contexts.input.touchKitBridge.value.Execute();
    }

    public void TearDown()
    {
        // Has-checks guard these removals because Entitas throws when removing a component that is
        // absent.
        if (contexts.input.hasInputMoveTarget)
        {
            contexts.input.RemoveInputMoveTarget();
        }
        if (contexts.input.hasInputSelectedGameEntity)
        {
            contexts.input.RemoveInputSelectedGameEntity();
        }
        contexts.input.touchKitBridge.value.TearDown();
    }
}

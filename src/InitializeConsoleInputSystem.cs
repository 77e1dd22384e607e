/*
 * Turns Rewired controllers on when the console input feature starts and off when that feature is
 * torn down.
 */
using Entitas;
using Rewired;
using UnityEngine;

public class InitializeConsoleInputSystem :  IInitializeSystem, ITearDownSystem
{
    ConfigContext configContext;

    public InitializeConsoleInputSystem(Contexts contexts)
    {
        configContext = contexts.config;
    }

    /// <summary>
    /// Enables every joystick plus mouse and keyboard; the local flag always ends true before it is
    /// applied.
    /// </summary>
    public void Initialize()
    {
        foreach (var joystick in ReInput.controllers.Joysticks)
        {
            joystick.enabled = true;
        }

        bool val = false;

        val = true;

        ReInput.controllers.Mouse.enabled = val;
        ReInput.controllers.Keyboard.enabled = val;
    }

    /// <summary>
    /// Mirrors Initialize by disabling all joysticks, the mouse and the keyboard.
    /// </summary>
    public void TearDown()
    {
        foreach (var joystick in ReInput.controllers.Joysticks)
        {
            joystick.enabled = false;
        }

        ReInput.controllers.Mouse.enabled = false;
        ReInput.controllers.Keyboard.enabled = false;
    }
}

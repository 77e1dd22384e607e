/*
 * Stores the config and input contexts, but its initialize and tear-down steps are empty, so
 * running it changes nothing.
 */
using UnityEngine;
using Entitas;
using Rewired;
using UnityEngine.EventSystems;


public sealed class InitializeInputSystemTypeSystem : IInitializeSystem, ITearDownSystem
{
    ConfigContext configContext;
    InputContext inputContext;

    public InitializeInputSystemTypeSystem(Contexts contexts)
    {
        configContext = contexts.config;
        inputContext = contexts.input;
    }

    public void Initialize()
    {
    }

    public void TearDown()
    {
    }
}

/*
 * Swaps which input feature runs when the input-system type changes. When the type entity gets or
 * replaces its value, the requested feature's reactive systems are activated and initialized. The
 * other feature is deactivated and torn down, the cursor is hidden or shown, and the
 * active-input-system component is updated. A repeated request for the feature that is already
 * active does nothing.
 */
using Entitas;
using UnityEngine;

public class ChangeInputSystemSystem : ReactiveSystem<InputEntity>
{
    InputContext inputContext;

    public ChangeInputSystemSystem(Contexts contexts) : base(contexts.input)
    {
        inputContext = contexts.input;
    }

    protected override void Execute(System.Collections.Generic.List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            Debug.LogFormat("InputSystem changed to {0}", e.inputSystemType.value);

            if (e.inputSystemType.value == InputSystemType.Console)
            {
                // Comparing against the stored active feature means a re-sent Console type leaves
                // both features untouched instead of initializing console again.
                if (inputContext.activeInputSystem.value != inputContext.inputSystem.console)
                {
                    DisableSystem(inputContext.inputSystem.touch);
                    EnableSystem(inputContext.inputSystem.console);
                    // Console hides the cursor and touch shows it, so the cursor state follows
                    // every successful swap.
                    inputContext.HideCursor();
                    inputContext.ReplaceActiveInputSystem(inputContext.inputSystem.console);
                }
            }

            if (e.inputSystemType.value == InputSystemType.Touch)
            {
                if (inputContext.activeInputSystem.value != inputContext.inputSystem.touch)
                {
                    EnableSystem(inputContext.inputSystem.touch);
                    DisableSystem(inputContext.inputSystem.console);
                    inputContext.ShowCursor();
                    inputContext.ReplaceActiveInputSystem(inputContext.inputSystem.touch);
                }
            }
        }
    }

    protected override bool Filter(InputEntity entity)
    {
        return true;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.InputSystemType);
    }

    /// <summary>
    /// Reactive systems are deactivated before tear-down, so their collectors stop gathering
    /// entities before the feature's tear-down runs.
    /// </summary>
    void DisableSystem(Feature system)
    {
        system.DeactivateReactiveSystems();
        system.TearDown();
    }

    /// <summary>
    /// Collectors are reactivated first, then the feature's initialize systems run again as they
    /// did at startup.
    /// </summary>
    void EnableSystem(Feature system)
    {
        system.ActivateReactiveSystems();
        system.Initialize();
    }
}

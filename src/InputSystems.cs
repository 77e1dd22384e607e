/*
 * Assembles the input pipeline in run order: setup and type switching, input-state commands and
 * cursor updates, running the active input feature, and finally generated input event systems.
 */
using Entitas;

public class InputSystems : Feature
{
    public InputSystems(Contexts contexts)
    {
        // Initialize
        Add(new InitializeInputSystem(contexts));
        Add(new ChangeInputSystemSystem(contexts));

        // Update
        Add(new ProcessInputStateCommandSystem(contexts));
        Add(new UpdateInputStateSystem(contexts));
        Add(new UpdateCursorStateSystem(contexts));
        Add(new UpdateCursorVisibilitySystem(contexts));

        // Execute
        Add(new ExecuteInputSystem(contexts));

        Add(new InputEventSystems(contexts));
    }
}

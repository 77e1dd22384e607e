/*
 * Each frame runs only the input feature that matches the current input-system type, calling that
 * feature's Execute directly.
 */
using Entitas;

public class ExecuteInputSystem : IExecuteSystem
{
    private Contexts contexts;

    public ExecuteInputSystem(Contexts contexts)
    {
        this.contexts = contexts;
    }

    public void Execute()
    {
        if (contexts.input.inputSystemType.value == InputSystemType.Console)
        {
            contexts.input.inputSystem.console.Execute();
        }

        if (contexts.input.inputSystemType.value == InputSystemType.Touch)
        {
            contexts.input.inputSystem.touch.Execute();
        }
    }
}

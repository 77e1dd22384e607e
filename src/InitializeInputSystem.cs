/*
 * Builds both input features, stores them in the input context and sets the input state to None.
 * On initialize it creates two player input entities and starts the feature that matches the
 * current input-system type.
 */
using Entitas;

public sealed class InitializeInputSystem : IInitializeSystem
{
    private Contexts contexts;

    public InitializeInputSystem(Contexts contexts)
    {
        this.contexts = contexts;
        // Runs in the constructor, so the input-system component exists before any Initialize
        // reads it.
        this.contexts.input.SetInputSystem(new ConsoleInputSystems(contexts), new TouchInputSystems(contexts));
        this.contexts.input.SetInputState(InputState.None);
    }

    public void Initialize()
    {
        // Player ids 0 and 1 each get an axis entity starting at zero; console processing matches
        // these to game entities by player id.
        InputEntity inputEntity0 = contexts.input.CreateEntity();
        inputEntity0.AddInputPlayerId(0);
        inputEntity0.AddInputAxis(0f, 0f);

        InputEntity inputEntity1 = contexts.input.CreateEntity();
        inputEntity1.AddInputPlayerId(1);
        inputEntity1.AddInputAxis(0f, 0f);

        var type = contexts.input.inputSystemType.value;

        if (type == InputSystemType.Console)
        {
            // The unused feature is torn down, so only one feature's controllers or touch bridge
            // start enabled.
            contexts.input.inputSystem.touch.TearDown();
            contexts.input.inputSystem.console.Initialize();
            contexts.input.SetActiveInputSystem(contexts.input.inputSystem.console);

        }

        if (type == InputSystemType.Touch)
        {
            contexts.input.inputSystem.touch.Initialize();
            contexts.input.inputSystem.console.TearDown();
            contexts.input.SetActiveInputSystem(contexts.input.inputSystem.touch);
        }
    }
}

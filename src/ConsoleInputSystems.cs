/*
 * Bundles console input: enable controllers, emit Rewired input, then process it, in that order.
 */
using Entitas;

public class ConsoleInputSystems : Feature
{
    public ConsoleInputSystems(Contexts contexts)
    {
        Add(new InitializeConsoleInputSystem(contexts));
        Add(new RewiredEmitInputSystem(contexts));
        Add(new ProcessConsoleInputSystem(contexts));
    }
}

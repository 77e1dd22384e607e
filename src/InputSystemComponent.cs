/*
 * Unique holder for both the console and the touch input features.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Input, Unique]
public class InputSystemComponent : IComponent
{
    public ConsoleInputSystems console;
    public TouchInputSystems touch;
}

/*
 * Request to push, pop or set an input state; it is destroyed once consumed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Input]
public class InputStateCommandComponent : IComponent
{
    public InputStateCommand value;
    public InputState state;
}

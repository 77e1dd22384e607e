/*
 * Input-context component that stores one integer value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputPlayerIdComponent : IComponent
{
    public int value;
}

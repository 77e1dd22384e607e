/*
 * Two-axis value for an input entity, paired with a player id.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputAxisComponent : IComponent
{
    public float x;
    public float y;
}

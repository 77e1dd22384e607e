/*
 * Game-context component that stores one float value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class MoveSpeedComponent : IComponent
{
    public float value;
}

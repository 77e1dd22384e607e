/*
 * Game-context component that stores one float value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class MoveSpeedMultiplierComponent : IComponent
{
    public float value;
}

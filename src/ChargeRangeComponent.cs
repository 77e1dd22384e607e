/*
 * Game-context component that holds one float value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ChargeRangeComponent : IComponent
{
    public float value;
}

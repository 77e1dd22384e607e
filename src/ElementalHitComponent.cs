/*
 * Game-context component that holds a single ElementalType value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ElementalHitComponent : IComponent
{
    public ElementalType value;
}

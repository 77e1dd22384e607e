/*
 * Game-context component that stores one integer value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CollectibleAmountComponent : IComponent
{
    public int value;
}

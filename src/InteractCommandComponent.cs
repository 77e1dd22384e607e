/*
 * Game-context component that holds a single float lifetime.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class InteractCommandComponent : IComponent
{
    public float lifetime;
}

/*
 * Game-context component that holds a single float duration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class DespawnCommandComponent : IComponent
{
    public float duration;
}

/*
 * Float component declared for both the Game and Combat contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat]
public class AttackRangeComponent : IComponent
{
    public float value;
}

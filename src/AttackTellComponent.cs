/*
 * Holds one AttackTell value on both Game and Combat context entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat]
public sealed class AttackTellComponent : IComponent
{
    public AttackTell value;
}

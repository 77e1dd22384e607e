/*
 * Data-less flag declared for both the Game and Combat contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat]
public sealed class DashAttackComponent: IComponent {}

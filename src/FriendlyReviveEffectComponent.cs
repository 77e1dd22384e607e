/*
 * Unique data-less flag on the GameState context, so at most one entity has it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class FriendlyReviveEffectComponent : IComponent {}

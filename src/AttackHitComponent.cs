/*
 * Data-less Combat-context flag, exposed as a generated boolean property.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class AttackHitComponent : IComponent { }

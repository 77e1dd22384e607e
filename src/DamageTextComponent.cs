/*
 * Data-less Combat flag, generated as a boolean property on entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class DamageTextComponent : IComponent { }

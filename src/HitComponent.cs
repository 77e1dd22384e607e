/*
 * Data-less Game flag, generated as a boolean property on entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class HitComponent: IComponent {}

/*
 * Audio flag set by all three helpers that create SFX entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class SFXComponent : IComponent { }

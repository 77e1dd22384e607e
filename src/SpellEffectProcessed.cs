/*
 * Data-less Combat flag; the class name has no Component suffix, so its generated name keeps the
 * full class name.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellEffectProcessed : IComponent { }

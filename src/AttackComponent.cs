/*
 * Data-less flag component that belongs to the Combat context only.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class AttackComponent : IComponent { }

/*
 * Unique data-less Audio flag, so at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio, Unique]
public sealed class SuppressBGMComponent : IComponent { }

/*
 * Data-less Audio flag, set on the entities that CreateAmbient and StopAmbient create.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class AmbientComponent : IComponent { }

/*
 * Entitas component storing one SceneType, and Unique lets only one entity in its context carry
 * it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class SceneTypeComponent : IComponent
{
    public SceneType value;
}

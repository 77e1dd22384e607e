/*
 * Combat-context component that holds a reference to a GameEntity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class SourceComponent : IComponent
{
    public GameEntity value;
}

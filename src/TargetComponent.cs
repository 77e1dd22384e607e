/*
 * Combat-context component that holds a reference to a GameEntity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class TargetComponent : IComponent
{
    public GameEntity value;
}

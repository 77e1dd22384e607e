/*
 * Lets one Game entity hold a reference to another GameEntity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class OwnerComponent : IComponent
{
    public GameEntity value;
}

/*
 * Links a Game entity to a reference to a Collectible object.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CollectibleObjectComponent : IComponent
{
    public Collectible value;
}

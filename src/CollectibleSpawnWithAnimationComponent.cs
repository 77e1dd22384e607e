/*
 * Data-less Game flag with an empty body and no fields.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CollectibleSpawnWithAnimationComponent : IComponent
{
}

/*
 * Layer an entity was pushed at, indexed for lookup by layer.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class GridStateComponent : IComponent
{
    [EntityIndex]
    public int layer;
}

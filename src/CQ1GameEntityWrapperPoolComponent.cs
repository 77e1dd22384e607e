/*
 * Unique world grid component holding the shared entity wrapper pool.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[WorldGrid, Unique]
public class CQ1GameEntityWrapperPoolComponent : IComponent
{
    public GameEntityWrapperPool value;
}

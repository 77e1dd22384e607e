/*
 * Unique world grid component holding the WorldGrid that CQ1GridSystem builds.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[WorldGrid, Unique]
public class CQ1GridComponent : IComponent
{
    public WorldGrid value;
}

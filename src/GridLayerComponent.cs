/*
 * Unique integer layer: push increments it, pop decrements it, starting at 0.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[WorldGrid, Unique]
public class GridLayerComponent : IComponent
{
    public int value;
}

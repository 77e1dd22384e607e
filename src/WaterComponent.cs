/*
 * Unique world context component holding the Water reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[World, Unique]
public class WaterComponent : IComponent
{
    public Water value;
}

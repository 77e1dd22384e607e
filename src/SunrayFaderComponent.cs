/*
 * Unique world context component holding the SunrayFader reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[World, Unique]
public class SunrayFaderComponent : IComponent
{
    public SunrayFader value;
}

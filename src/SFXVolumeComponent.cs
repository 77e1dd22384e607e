/*
 * Unique Audio-context float, so at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio, Unique]
public sealed class SFXVolumeComponent : IComponent
{
    public float value;
}

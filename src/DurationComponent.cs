/*
 * Audio-context float; CreateSFXLoop sets it from its duration argument.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class DurationComponent : IComponent
{
    public float value;
}

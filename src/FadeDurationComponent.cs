/*
 * Audio float set by CreateSFXLoop, StopBGM and StopAmbient; StopBGM and StopAmbient default it to
 * 0.5.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class FadeDurationComponent : IComponent
{
    public float value;
}

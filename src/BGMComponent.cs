/*
 * Audio flag for the BGM channel, set by CreateBGM and StopBGM.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class BGMComponent : IComponent { }

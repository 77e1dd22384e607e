/*
 * Audio flag set by StopBGM and StopAmbient on the entities they create.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public class StopCommandComponent : IComponent
{
}

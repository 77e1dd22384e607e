/*
 * Data-less Audio flag that CreateSFXLoop sets on the entities it creates.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public class LoopComponent : IComponent
{
}

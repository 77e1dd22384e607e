/*
 * Audio integer set by CreateBGM and CreateAmbient, which default it to zero.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public class PriorityComponent : IComponent
{
    public int value;
}

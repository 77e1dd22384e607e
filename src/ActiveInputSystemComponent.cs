/*
 * Unique input-context component holding whichever input feature is currently switched on.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public class ActiveInputSystemComponent : IComponent
{
    public Feature value;
}

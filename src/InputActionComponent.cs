/*
 * Marks an input entity with the numeric action id it reports.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputActionComponent : IComponent
{
    public int actionId;
}

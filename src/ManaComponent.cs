/*
 * Game integer with a Self event that fires when it is added or replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public sealed class ManaComponent : IComponent
{
    public int value;
}

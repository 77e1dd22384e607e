/*
 * Unique GUI boolean with a Self event that fires when it is added or replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI, Unique]
[Event(EventTarget.Self)]
public class HUDVisibleComponent : IComponent
{
    public bool value;
}

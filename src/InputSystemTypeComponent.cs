/*
 * Unique chosen input type; a change triggers the feature swap and emits any-entity events.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Input, Event(EventTarget.Any, EventType.Added), Unique]
public class InputSystemTypeComponent : IComponent
{
    public InputSystemType value;
}

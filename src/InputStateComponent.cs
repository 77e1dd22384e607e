/*
 * Unique current input state; generated added-event listeners fire on the entity itself.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Input, Event(EventTarget.Self, EventType.Added), Unique]
public class InputStateComponent : IComponent
{
    public InputState value;
}

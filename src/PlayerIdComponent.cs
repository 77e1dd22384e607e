/*
 * Integer indexed so GetEntityWithPlayerId can look it up; events fire on addition (priority 1)
 * and on removal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self, EventType.Added, 1)]
[Event(EventTarget.Self, EventType.Removed)]
public sealed class PlayerIdComponent : IComponent
{
    [PrimaryEntityIndex]
    public int value;
}

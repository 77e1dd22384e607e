/*
 * Flag for a running quest controller; raises self events on add and removal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Quest, Event(EventTarget.Self), Event(EventTarget.Self, EventType.Removed)]
public class QuestControllerStartedComponent : IComponent
{
}

/*
 * Game-context component tying an entity to its pooled behavior tree controller; the Event
 * attribute generates listeners on the entity itself.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Event(EventTarget.Self)]
public class BehaviorTreeControllerComponent : IComponent
{
	public BehaviorTreeController value;
}

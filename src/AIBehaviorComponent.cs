/*
 * Game-context component holding the Behavior Designer external tree that an entity should run.
 */
using BehaviorDesigner.Runtime;
using Entitas;

[Game]
public class AIBehaviorComponent : IComponent
{
	public ExternalBehavior externalBehavior;
}

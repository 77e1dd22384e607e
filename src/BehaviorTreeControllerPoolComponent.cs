/*
 * Framework-context component storing one controller pool, looked up uniquely by its external
 * tree.
 */
using BehaviorDesigner.Runtime;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
public class BehaviorTreeControllerPoolComponent : IComponent
{
	[PrimaryEntityIndex]
	public ExternalBehavior externalBehavior;
	public BehaviorTreeControllerPool pool;
}

/*
 * Declares a feature whose constructor adds no systems.
 */
using Entitas;

public sealed class BehaviourTreeSystems : Feature
{
	public BehaviourTreeSystems(Contexts contexts)
	{
	}
}

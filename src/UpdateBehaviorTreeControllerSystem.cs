/*
 * On every execute, manually ticks the behavior tree of each active entity that holds a
 * controller, through Behavior Designer's manager.
 */
using Entitas;
using BehaviorDesigner.Runtime;

public class UpdateBehaviorTreeControllerSystem : IExecuteSystem
{
	IGroup<GameEntity> agents;

	public UpdateBehaviorTreeControllerSystem(Contexts contexts)
	{
		agents = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Active, GameMatcher.BehaviorTreeController));
	}

	public void Execute()
	{
		foreach (var e in agents)
		{
			e.behaviorTreeController.value.Tick();
		}
	}
}

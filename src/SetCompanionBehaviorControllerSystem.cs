/*
 * Keeps the companion tree in step with the AIPlayer flag: setting the flag assigns the companion
 * behavior, and clearing it removes AIBehavior only when that behavior is the companion tree. Any
 * other tree is left in place.
 */
using System.Collections.Generic;
using Entitas;
using BehaviorDesigner.Runtime;

public class SetCompanionBehaviorControllerSystem : ReactiveSystem<GameEntity>
{
	private Contexts contexts;

	public SetCompanionBehaviorControllerSystem(Contexts contexts) : base(contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			if (e.isAIPlayer)
			{
				e.ReplaceAIBehavior(contexts.config.gameConfig.value.companionBehaviour);
			}
			else if (e.hasAIBehavior && e.aIBehavior.externalBehavior == contexts.config.gameConfig.value.companionBehaviour)
			{
				e.RemoveAIBehavior();
			}
		}
	}
	
	protected override bool Filter(GameEntity entity) => true;

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.AIPlayer.AddedOrRemoved());
}

/*
 * When an entity gains or replaces its AIBehavior, checks out a pooled controller for that tree,
 * links it to the entity, starts it and stores it on the entity.
 */
using System.Collections.Generic;
using Entitas;
using BehaviorDesigner.Runtime;

public class AddAIBehaviorSystem : ReactiveSystem<GameEntity>
{
	private Contexts contexts;

	public AddAIBehaviorSystem(Contexts contexts) : base(contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			// The pool is found through the framework primary index keyed by this same
			// ExternalBehavior, so a pool must already be registered for that exact tree.
			var behaviorTreeController = contexts.framework.GetEntityWithBehaviorTreeControllerPool(e.aIBehavior.externalBehavior).behaviorTreeControllerPool.pool.GetInstance();
			behaviorTreeController.SetGameEntity(e);
			behaviorTreeController.EnableBehavior();
			e.AddBehaviorTreeController(behaviorTreeController);		
		}
	}

	protected override bool Filter(GameEntity entity) => entity.hasAIBehavior;

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.AIBehavior);
}

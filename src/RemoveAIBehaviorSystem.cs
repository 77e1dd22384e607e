/*
 * When an entity loses its AIBehavior, stops its behavior tree controller, frees it for its pool
 * through Destroy, which clears its in-use flag and unlinks it, and removes the component.
 */
using System.Collections.Generic;
using Entitas;

public class RemoveAIBehaviorSystem : ReactiveSystem<GameEntity>
{
	public RemoveAIBehaviorSystem(Contexts contexts) : base(contexts.game) { }

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			// Guarded because the entity may have no controller attached.
			if (e.hasBehaviorTreeController)
			{
				e.behaviorTreeController.value.DisableBehavior();
				e.behaviorTreeController.value.Destroy();
				e.RemoveBehaviorTreeController();
			}
		}
	}
	
	protected override bool Filter(GameEntity entity) => true;

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.AIBehavior.Removed());
}

/*
 * Reacts to spawner entities flagged ToBeDeactivated by marking them inactive and clearing the
 * flag. DeactivateUnitSystem reads this inactive state and despawns the spawner's monsters instead
 * of hiding them.
 */
using System.Collections.Generic;
using Entitas;

public class DeactivateUnitSpawnerSystem : ReactiveSystem<GameEntity>
{
	private Contexts contexts;

	public DeactivateUnitSpawnerSystem(Contexts contexts) : base (contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach(GameEntity e in entities)
		{
			e.isActive = false;
			e.isToBeDeactivated = false;
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.hasSpawner && entity.isToBeDeactivated;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawner, GameMatcher.ToBeDeactivated));
	}
}

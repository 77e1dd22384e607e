/*
 * Handles a DespawnCommand on a unit. It marks the unit inactive, gives a spawned slot back to its
 * spawner, runs the view's deactivation over the command's duration, and then drops the view
 * controller, the grid membership and the command.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DespawnUnitSystem : ReactiveSystem<GameEntity>
{
    public DespawnUnitSystem(Contexts contexts) : base(contexts.game)
    {
    }
    
    protected override void Execute(List<GameEntity> entities)
    {
        foreach(var e in entities)
        {
            e.isActive = false;

            if (e.hasSpawnerRef)
            {
                // This lets ActivateUnitSpawnerSystem spawn a replacement the next time the
                // spawner activates; for example, currentCount 3 with spawnedCount back at 2 gives
                // one spawn.
                e.spawnerRef.value.spawner.spawnedCount--;
            }

            // The duration is read here, before RemoveDespawnCommand below, and the view is used
            // before RemoveUnitViewController.
            e.unitViewController.value.Deactivate(e.despawnCommand.duration, true);
            e.RemoveUnitViewController();
            e.isGridElement = false;
            e.isDespawned = true;
            e.RemoveDespawnCommand();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUnit && entity.hasDespawnCommand;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Unit, GameMatcher.DespawnCommand));
    }
}

/*
 * Marks each spawner entity as a grid element when its Spawner component arrives. Filter skips
 * spawners that are already marked, so repeat triggers leave the flag unchanged.
 */
using System.Collections.Generic;
using Entitas;

public class CreateUnitSpawnerSystem : ReactiveSystem<GameEntity>
{
    public CreateUnitSpawnerSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach(GameEntity e in entities)
        {
            e.isGridElement = true;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasSpawner && !entity.isGridElement;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawner));
    }
}

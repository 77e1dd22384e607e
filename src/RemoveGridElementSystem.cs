/*
 * When GridElement is removed from a game entity that still lacks it at run time, detaches the
 * entity's wrapper from the cell holding it, if any. It then returns the wrapper to the pool.
 */
using Entitas;
using System.Collections.Generic;

public class RemoveGridElementSystem : ReactiveSystem<GameEntity>
{
    Contexts contexts;

    public RemoveGridElementSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            // Returns the cached wrapper; an entity never wrapped would get a fresh one, which is
            // released below.
            var wrapper = contexts.worldGrid.cQ1GameEntityWrapperPool.value.GetWrapper(entity);

            if (wrapper.cell != null)
            {
                wrapper.cell.RemoveElement(wrapper);
            }

            wrapper.Destroy();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isGridElement;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.GridElement.Removed());
    }
}

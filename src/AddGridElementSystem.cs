/*
 * When GridElement is added to a game entity that still has it when the system runs, fetches that
 * entity's pooled wrapper and inserts it into the world grid. The grid and the pool are both set
 * by CQ1GridSystem.Initialize, so they must exist before this runs.
 */
using Entitas;
using System.Collections.Generic;

public class AddGridElementSystem : ReactiveSystem<GameEntity>
{
    private Contexts contexts;

    public AddGridElementSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var wrapper = contexts.worldGrid.cQ1GameEntityWrapperPool.value.GetWrapper(entity);
            contexts.worldGrid.cQ1Grid.value.AddElement(wrapper);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isGridElement;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.GridElement.Added());
    }
}

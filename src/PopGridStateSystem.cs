/*
 * Consumes pop commands from the world grid context. For each command it clears every current grid
 * element and despawns monsters at once. It then steps the layer down, makes the entities saved at
 * that layer grid elements again, and destroys the command. Clearing and restoring GridElement
 * triggers RemoveGridElementSystem and AddGridElementSystem.
 */
using Entitas;
using System.Collections.Generic;

public class PopGridStateSystem : ReactiveSystem<WorldGridEntity>, IInitializeSystem
{
    Contexts contexts;
    IGroup<GameEntity> elements;
    List<GameEntity> entities = new List<GameEntity>();

    public PopGridStateSystem(Contexts contexts) : base(contexts.worldGrid)
    {
        this.contexts = contexts;
    }

    public void Initialize()
    {
        elements = contexts.game.GetGroup(GameMatcher.GridElement);
    }

    protected override void Execute(List<WorldGridEntity> entities)
    {
        foreach (var e in entities)
        {
            PopGridState();
            e.Destroy();
        }
    }

    protected override bool Filter(WorldGridEntity entity)
    {
        return entity.isPopGridStateCommand;
    }

    protected override ICollector<WorldGridEntity> GetTrigger(IContext<WorldGridEntity> context)
    {
        return context.CreateCollector(WorldGridMatcher.PopGridStateCommand);
    }

    /// <summary>
    /// Pop the grid state into the previous state.
    /// </summary>
    void PopGridState()
    {
        // Not active, no longer a grid element
        elements.GetEntities(entities);
        // Loops over the copied list, because clearing GridElement drops entities from the group.
        foreach (var e in entities)
        {
            e.isActive = false;
            e.isGridElement = false;

            if (e.isMonster)
            {
                e.ReplaceDespawnCommand(0f);
            }
        }

        // Stepping down first makes RestoreGridState read the layer the matching push saved: a
        // push at 0 leaves 1, and this pop returns to 0.
        contexts.worldGrid.gridLayer.value--;
        RestoreGridState();
    }

    /// <summary>
    /// Restore all previously saved state
    /// </summary>
    void RestoreGridState()
    {
        entities.Clear();
        entities.AddRange(contexts.game.GetEntitiesWithGridState(contexts.worldGrid.gridLayer.value));

        foreach (var e in entities)
        {
            e.isGridElement = true;
            e.RemoveGridState();
        }
    }
}

/*
 * Consumes push commands from the world grid context. For each command it tags every current grid
 * element with the current layer, deactivates it and removes its GridElement flag. It despawns
 * monsters at once and deactivates NPC views directly, then raises the layer and destroys the
 * command. Two commands in one batch raise the layer twice.
 */
using Entitas;
using System.Collections.Generic;

public class PushGridStateSystem : ReactiveSystem<WorldGridEntity>, IInitializeSystem
{
    Contexts contexts;
    IGroup<GameEntity> elements;
    List<GameEntity> entities = new List<GameEntity>();

    public PushGridStateSystem(Contexts contexts) : base(contexts.worldGrid)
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
            PushGridState();
            e.Destroy();
        }
    }

    protected override bool Filter(WorldGridEntity entity)
    {
        return entity.isPushGridStateCommand;
    }

    protected override ICollector<WorldGridEntity> GetTrigger(IContext<WorldGridEntity> context)
    {
        return context.CreateCollector(WorldGridMatcher.PushGridStateCommand);
    }

    /// <summary>
    /// Push the current grid state into the previous state.
    /// </summary>
    void PushGridState()
    {
        // Not active, no longer a grid element
        elements.GetEntities(entities);
        // Iterates the copy, because clearing GridElement removes each entity from the group.
        foreach (var e in entities)
        {
            // Saved before the layer rises, so PopGridStateSystem finds these entities once it
            // steps back down.
            e.AddGridState(contexts.worldGrid.gridLayer.value);

            e.isActive = false;
            e.isGridElement = false;

            if (e.isMonster)
            {
                e.ReplaceDespawnCommand(0f);
            }

            // Special case since this wasn't in a grid
            if (e.isNPC)
            {
                e.unitViewController.value.Deactivate(0f, false);
            }
        }

        contexts.worldGrid.gridLayer.value++;
    }
}

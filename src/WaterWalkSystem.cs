/*
 * Toggles collision between the player-mover and overworld-boundary layers whenever the royal-arts
 * flags change, ignoring collision while the WaterWalk flag is set.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class WaterWalkSystem : ReactiveSystem<GameStateEntity>
{
    GameStateContext gameState;

    public WaterWalkSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameState = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        bool hasWaterWalk = gameState.royalArtsFlags.value.HasRoyalArtsFlag(RoyalArtsFlags.WaterWalk);
        Physics2D.IgnoreLayerCollision(Constants.Layer.PlayerMover, Constants.Layer.OverworldBoundary, hasWaterWalk);  
    }

    protected override bool Filter(GameStateEntity entity)
    {
        // The whole batch leads to one recomputation from the current flags, so every triggered
        // entity is accepted.
        return true;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.RoyalArtsFlags);
    }
}

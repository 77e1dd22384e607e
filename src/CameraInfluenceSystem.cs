/*
 * In single-player mode, gives player 0 full camera influence and player 1 none, whenever the game
 * mode is set. Both players must already exist and have views, because their transforms are looked
 * up as camera targets.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

public class CameraInfluenceSystem : ReactiveSystem<GameStateEntity>
{
    private GameStateContext gameStateContext;

    public CameraInfluenceSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
    }
    
    protected override void Execute(List<GameStateEntity> entities)
    {
        foreach (var e in entities)
        {
            // Player ids are fixed: 0 is the player the camera should follow, and 1 is the
            // companion whose influence is zeroed.
            GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            
            var playerTarget = ProCamera2D.Instance.GetCameraTarget(player1.view.transform);
            
            // Influence values are horizontal, vertical, then a third value; 1, 1, 0 lets player 0
            // drive both axes fully.
            ProCamera2D.Instance.AdjustCameraTargetInfluence(playerTarget, 1, 1, 0);
            
            var aiTarget = ProCamera2D.Instance.GetCameraTarget(player2.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(aiTarget, 0f, 0f, 0f);
        }
    }

    protected override bool Filter(GameStateEntity entity)
    {
        // Only single-player mode is handled; other modes are left to the other influence system
        // in the camera feature.
        return entity.hasGameMode && entity.gameMode.value == GameMode.SinglePlayer;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        // The single-matcher collector reacts when GameMode is added, which in Entitas includes
        // replacing its value.
        return context.CreateCollector(GameStateMatcher.GameMode);
    }
}

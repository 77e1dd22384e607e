/*
 * Ramps move speed for sprinting entities, which UpdateMoveSpeedSystem excludes.
 */
using Entitas;
using UnityEngine;

public sealed class UpdateSprintingMoveSpeedSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly IGroup<GameEntity> movers;
    readonly GameConfigData gameConfig;

    public UpdateSprintingMoveSpeedSystem(Contexts contexts)
    {
        this.frameworkContext = contexts.framework;
        this.movers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Stats, GameMatcher.MoveSpeed, GameMatcher.Sprinting));
        this.gameConfig = contexts.config.gameConfig.value;
    }

    public void Execute()
    {
        var deltaTime = this.frameworkContext.timeService.value.deltaTime;
        foreach (var e in this.movers)
        {
            // Below the unmodified base speed, normal and sprint acceleration add together; above
            // it, only sprint acceleration applies. Example: base 4 and speed 3 use acceleration
            // plus sprintAcceleration.
            var acceleration = e.moveSpeed.value < e.stats.moveSpeed.baseValue ? gameConfig.acceleration + gameConfig.sprintAcceleration : gameConfig.sprintAcceleration;
            // Rolling counts as moving here. The cap is the stat value including the sprint
            // modifier, so a sprint can exceed base speed.
            e.moveSpeed.value = e.isMoving || e.isRolling ?
                Mathf.Clamp(e.moveSpeed.value + acceleration * deltaTime, 0, e.stats.moveSpeed.Value) :
                Mathf.Clamp(e.moveSpeed.value + gameConfig.deceleration * deltaTime, 0, e.stats.moveSpeed.Value);
        }
    }
}

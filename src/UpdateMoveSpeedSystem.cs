/*
 * Each frame, moves the current speed of non-sprinting entities with stats up or down and clamps
 * it between zero and the stat's full value.
 */
using Entitas;
using UnityEngine;

public sealed class UpdateMoveSpeedSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly GameConfigData gameConfig;
    readonly IGroup<GameEntity> movers;

    public UpdateMoveSpeedSystem(Contexts contexts)
    {
        this.frameworkContext = contexts.framework;
        this.movers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Stats, GameMatcher.MoveSpeed)
            .NoneOf(GameMatcher.Sprinting));
        this.gameConfig = contexts.config.gameConfig.value;
    }

    public void Execute()
    {
        var deltaTime = this.frameworkContext.timeService.value.deltaTime;
        foreach (var e in this.movers)
        {
            // Both branches add their rate, so deceleration only slows an entity if the config
            // value is negative. Speed 3, deceleration -10 and delta 0.1 give 2.
            e.moveSpeed.value = e.isMoving ?
                Mathf.Clamp(e.moveSpeed.value + gameConfig.acceleration * deltaTime, 0, e.stats.moveSpeed.Value) :
                Mathf.Clamp(e.moveSpeed.value + gameConfig.deceleration * deltaTime, 0, e.stats.moveSpeed.Value);
        }
    }
}

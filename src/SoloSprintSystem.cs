/*
 * Runs sprinting in single-player from player 0 alone. Whenever player 0 starts or stops
 * sprinting, player 1 receives the same sprint flag, moving-time reset and speed modifier, which
 * keeps both in step.
 */
using Entitas;

public sealed class SoloSprintSystem : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly GameConfigData gameConfig;
    readonly MultiplyStatModifier sprintSpeedModifier;

    public SoloSprintSystem(Contexts contexts, MultiplyStatModifier sprintSpeedModifier)
    {
        this.gameContext = contexts.game;
        this.gameConfig = contexts.config.gameConfig.value;
        this.sprintSpeedModifier = sprintSpeedModifier;
    }

    public void Execute()
    {
        GameEntity player1 = gameContext.GetEntityWithPlayerId(0);
        // Returns early when player 0 has no stats. Player 1 has no such check, so it must have
        // stats and moving time whenever player 0 does.
        if (!player1.hasStats)
        {
            return;
        }
        GameEntity player2 = gameContext.GetEntityWithPlayerId(1);
        if (SprintSystem.WillStartSprinting(player1, gameConfig.timeToEnterSprint))
        {
            player1.isSprinting = true;
            // The same modifier instance is given to both entities, so RemoveModifier below can
            // take it off each of them.
            player1.stats.moveSpeed.AddModifier(sprintSpeedModifier);
            player2.isSprinting = true;
            player2.stats.moveSpeed.AddModifier(sprintSpeedModifier);
        }

        if (SprintSystem.WillStopSprinting(player1))
        {
            player1.isSprinting = false;
            player1.movingTime.value = 0f;
            player1.stats.moveSpeed.RemoveModifier(sprintSpeedModifier);
            player2.isSprinting = false;
            player2.movingTime.value = 0f;
            player2.stats.moveSpeed.RemoveModifier(sprintSpeedModifier);
        }
    }
}

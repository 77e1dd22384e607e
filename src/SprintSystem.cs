/*
 * Owns one sprint speed modifier built from the config's sprintMoveSpeedIncrease and hands it to
 * both the solo and co-op systems, so either can remove the modifier the other added. Each frame
 * it delegates to one of them, and it provides the start and stop tests both rely on.
 */
using Entitas;

/// <summary>
/// Picks the solo or co-op sprint rules by game mode; every mode other than SinglePlayer uses co-op rules.
/// </summary>
public sealed class SprintSystem : IExecuteSystem
{
    readonly GameStateContext gameStateContext;
    readonly IExecuteSystem soloSprintSystem;
    readonly IExecuteSystem coopSprintSystem;
    readonly MultiplyStatModifier sprintSpeedModifier;

    public SprintSystem(Contexts contexts)
    {
        this.gameStateContext = contexts.gameState;
        this.sprintSpeedModifier = new MultiplyStatModifier(contexts.config.gameConfig.value.sprintMoveSpeedIncrease);

        this.soloSprintSystem = new SoloSprintSystem(contexts, this.sprintSpeedModifier);
        this.coopSprintSystem = new CoopSprintSystem(contexts, this.sprintSpeedModifier);
    }

    public void Execute()
    {
        GameMode mode = gameStateContext.gameMode.value;

        switch (mode)
        {
            case GameMode.SinglePlayer:
                soloSprintSystem.Execute();
                break;

            default:
                coopSprintSystem.Execute();
                break;
        }
    }

    public static bool WillStartSprinting(GameEntity e, float timeToEnterSprint)
    {
        // All three conditions must hold. Example: stat value 5, current speed 5 and 1.2 seconds
        // moving against a threshold of 1 start a sprint; speed 4.9 does not.
        return e.isSprinting == false &&
            e.moveSpeed.value >= e.stats.moveSpeed.Value &&
             e.movingTime.value >= timeToEnterSprint;
    }

    public static bool WillStopSprinting(GameEntity e)
    {
        // Rolling never ends a sprint. Otherwise the sprint ends when movement stops or when speed
        // falls below the unit data's unmodified move speed.
        if (e.isRolling) return false;
        return e.isMoving == false ||
           e.moveSpeed.value < e.unit.data.moveSpeed;
    }
}

/*
 * Applies the sprint rules to each player-controlled mover with stats and move speed separately,
 * so every player starts and stops sprinting on their own. Starting adds the shared sprint speed
 * modifier; stopping removes it.
 */
using Entitas;

public sealed class CoopSprintSystem : IExecuteSystem
{
    readonly GameConfigData gameConfig;
    readonly IGroup<GameEntity> movers;
    readonly MultiplyStatModifier sprintSpeedModifier;

    public CoopSprintSystem(Contexts contexts, MultiplyStatModifier sprintSpeedModifier)
    {
        this.gameConfig = contexts.config.gameConfig.value;
        this.movers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Stats,
            GameMatcher.MoveSpeed, GameMatcher.PlayerControlled));
        this.sprintSpeedModifier = sprintSpeedModifier;
    }

    public void Execute()
    {
        foreach (GameEntity e in this.movers)
        {
            if (SprintSystem.WillStartSprinting(e, gameConfig.timeToEnterSprint))
            {
                e.isSprinting = true;
                e.stats.moveSpeed.AddModifier(this.sprintSpeedModifier);
            }

            if (SprintSystem.WillStopSprinting(e))
            {
                e.isSprinting = false;
                // Resetting moving time means the entity must move again for timeToEnterSprint
                // seconds before WillStartSprinting can pass.
                e.movingTime.value = 0f;
                e.stats.moveSpeed.RemoveModifier(this.sprintSpeedModifier);
            }
        }
    }
}

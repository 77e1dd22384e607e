/*
 * Tracks how long each player-controlled mover has been moving without a break. Frame time is
 * added while it moves, and the total resets to zero once it stops; SprintSystem compares this to
 * timeToEnterSprint.
 */
using Entitas;

public sealed class UpdateMovingTimeSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly IGroup<GameEntity> movers;

    public UpdateMovingTimeSystem(Contexts contexts)
    {
        this.frameworkContext = contexts.framework;
        this.movers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Stats, GameMatcher.MoveSpeed, GameMatcher.PlayerControlled));
    }

    public void Execute()
    {
        var deltaTime = this.frameworkContext.timeService.value.deltaTime;
        foreach (var e in this.movers)
        {
            if (e.isMoving)
            {
                // Uses Replace, which raises a component-replaced event, unlike the direct field
                // writes in the sprint systems.
                e.ReplaceMovingTime(e.movingTime.value + deltaTime);
            }
            else
            {
                e.ReplaceMovingTime(0);
            }
        }
    }
}

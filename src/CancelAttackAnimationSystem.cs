/*
 * Whenever a game entity gains a roll command, any attack command still pending on it is removed,
 * so a roll cancels a queued attack.
 */
using System.Collections.Generic;
using Entitas;

public class CancelAttackAnimationSystem : ReactiveSystem<GameEntity>
{
    public CancelAttackAnimationSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            if (entity.hasAttackCommand)
                    entity.RemoveAttackCommand();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Filter checks the roll command again because the entity can lose it again after it was
        // collected and before Execute runs.
        return entity.hasRollCommand;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.RollCommand);
    }
}

/*
 * When a monster is marked killed and is not despawned, this system takes it out of play by
 * clearing its active and grid-element flags and starts the death animation on its view.
 */
using System.Collections.Generic;
using Entitas;

public sealed class MonsterKilledSystem : ReactiveSystem<GameEntity>
{
    public MonsterKilledSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            entity.isActive = false;
            entity.isGridElement = false;
            entity.unitViewController.value.PlayDeathAnimation();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Repeats the trigger conditions because the entity may have changed after it was
        // collected. Execute reads the unit view controller without a check, so such monsters are
        // expected to have one.
        return entity.isMonster && entity.isKilled && !entity.isDespawned;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Monster,
                                                         GameMatcher.Killed).NoneOf(GameMatcher.Despawned));
    }
}

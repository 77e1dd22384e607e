/*
 * Reacts to monster units with a view being killed by spawning the configured death effect where
 * the unit's view stands.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class CreateDeathVFXSystem : ReactiveSystem<GameEntity>
{
    readonly ConfigContext configContext;
    readonly GameContext gameContext;

    public CreateDeathVFXSystem(Contexts contexts) : base(contexts.game)
    {
        this.configContext = contexts.config;
        this.gameContext = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // The position comes from the view's transform, not from a Position component, which
            // is why View is part of the trigger.
            this.gameContext.CreateVFX(configContext.gameConfig.value.deathVFXData, e.view.transform.position);
        }
    }

    /// <summary>
    /// The trigger already needs Killed and Monster. Filter checks them again when the batch runs,
    /// so an entity whose flags were cleared after collection gets no effect.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.isMonster && entity.isKilled;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(
            GameMatcher.Unit,
            GameMatcher.View,
            GameMatcher.Killed,
            GameMatcher.Monster));
    }
}

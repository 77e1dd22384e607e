/*
 * Regenerates defence in ticks for every entity with a Defence component. While defence is below
 * its maximum, the entity carries a DefenceRegen timer that counts down by frame time. Each expiry
 * raises defence by a percentage of the maximum. Once defence is full, the timer component is
 * removed, so the next drop starts a full interval.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DefenceRegenSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly GameContext gameContext;
    readonly GameConfigData gameConfig;
    readonly IGroup<GameEntity> group;
    readonly List<GameEntity> entities;

    public DefenceRegenSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        gameConfig = contexts.config.gameConfig.value;
        gameContext = contexts.game;
        group = gameContext.GetGroup(GameMatcher.AllOf(
            GameMatcher.Defence));
        entities = new List<GameEntity>();
    }

    public void Execute()
    {
        // Copies the group into the reused list so components can be added, replaced and removed
        // during the loop.
        group.GetEntities(entities);
        float deltaTime = frameworkContext.timeService.value.deltaTime;

        foreach (var e in entities)
        {
            int maxDefence = e.GetMaxDefence();
            if (e.defence.value < maxDefence)
            {
                if (!e.hasDefenceRegen)
                {
                    e.AddDefenceRegen(gameConfig.defenceRegenInterval);
                }

                e.defenceRegen.timeRemainingToNextTick -= deltaTime;
                if (e.defenceRegen.timeRemainingToNextTick <= 0)
                {
                    // Adding the interval instead of resetting it keeps the overshoot. With
                    // interval 1 and remaining -0.2, the next tick is 0.8 seconds away.
                    e.defenceRegen.timeRemainingToNextTick += gameConfig.defenceRegenInterval;
                    // With defence 10, maximum 50 and percentage 0.1, this gives 10 + 5 = 15.
                    // CeilToInt rounds fractional gains up, and the clamp stops at the maximum.
                    int regenAmount = Mathf.CeilToInt(e.defence.value + gameConfig.defenceRegenPercentage * maxDefence);
                    e.ReplaceDefence(Mathf.Clamp(regenAmount,0, maxDefence));
                }
            }
            else if (e.hasDefenceRegen)
            {
                e.RemoveDefenceRegen();
            }
        }
    }
}

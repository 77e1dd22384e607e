/*
 * Asks the achievement system to check achievements whenever the dungeons-cleared count, the
 * environment or the royal arts flags are added or replaced on a game-state entity. Execute tests
 * each collected entity for all three components, so one entity can trigger several checks.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Debug = UnityEngine.Debug;

public class GameStateChangedSystem : ReactiveSystem<GameStateEntity>
{
    public GameStateChangedSystem(Contexts contexts)
        : base(contexts.gameState)
    {

    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.hasDungeonsCleared)
            {
                CheckAchievement (AchievementID.DungeonMaster);
            }
            // Only the desert environment triggers a check; changes to other environments do
            // nothing here.
            if (e.hasEnvironment &&
                e.environment.value == CQ2.Environment.Desert)
            {
                CheckAchievement (AchievementID.TheLupusEmpire);
            }
            if (e.hasRoyalArtsFlags)
            {
                CheckAchievement (AchievementID.RoyalFur);
            }
        }
    }

    /// <summary>
    /// Every collected entity is accepted. The has-checks in Execute cover a component that was
    /// removed after collection.
    /// </summary>
    protected override bool Filter(GameStateEntity entity)
    {
        return true;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.AnyOf(new IMatcher<GameStateEntity>[] {
            GameStateMatcher.DungeonsCleared,
            GameStateMatcher.Environment,
            GameStateMatcher.RoyalArtsFlags
        }));
    }

    private void CheckAchievement (AchievementID achievementID)
    {
        AchievementSystem.checkAchievement.Invoke (achievementID);
    }
}

/*
 * Reacts to spawner entities flagged ToBeActivated. Each one is marked active and has its request
 * flag cleared. Unless it is a quest spawner not yet active for its quest, it then spawns enough
 * units to cover the gap between its current count and the units it has already spawned, through
 * UnitSpawnerUtils.SpawnUnitForSpawner. The private SpawnUnitForSpawner is marked obsolete; it
 * works out a level itself and creates the monster directly.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using CatQuest;

public class ActivateUnitSpawnerSystem : ReactiveSystem<GameEntity>
{
    private GameContext gameContext;
    private GameStateContext gameStateContext;

    public ActivateUnitSpawnerSystem(Contexts contexts) : base (contexts.game)
    {
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach(GameEntity e in entities)
        {
            e.isActive = true;
            e.isToBeActivated = false;

            // Non-quest spawners always spawn, while quest spawners spawn only once
            // isActiveForQuest is set; the same quest condition is passed on so spawned units
            // carry it.
            if(!e.isQuestSpawner || (e.isQuestSpawner && e.isActiveForQuest))
            {
                UnitSpawner spawner = e.spawner.link;

                // Example: currentCount 5 with spawnedCount 2 gives 3 spawns; a zero or negative
                // difference spawns nothing.
                int spawnCount = e.spawner.currentCount - e.spawner.spawnedCount;

                // The post-decrement compares before subtracting, so a start of 3 tests 3, 2 and 1
                // and runs exactly three times.
                while(spawnCount-- > 0)
                {
                    UnitSpawnerUtils.SpawnUnitForSpawner(gameContext, gameStateContext, e, true, e.isQuestSpawner && e.isActiveForQuest, 0.5f);
                }
            }
        }
	}

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasSpawner && entity.isToBeActivated;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawner, GameMatcher.ToBeActivated));
    }

    [Obsolete("SpawnUnitForSpawner is depreceated, please use UnitSpawnerUtils.SpawnUnitForSpawner instead.")]
    private void SpawnUnitForSpawner(GameEntity spawnerEntity)
    {
        UnitSpawner spawner = spawnerEntity.spawner.link;

        int level = spawner.level;

        if(gameStateContext.isNewGamePlus)
        {
            level = spawner.level + Formula.NewGamePlusLevelAddition(gameStateContext.newGamePlusLevel.value);
        }
        
        //use the level override to add some scaling (such as the golem mobs which are lower level than the player, but should scale if the player gets too lowlevelly)
        int levelFromPlayer = Mathf.FloorToInt(spawner.levelOverride * Contexts.sharedInstance.gameState.level.value);
        // The higher of the spawner level (with any New Game Plus bonus) and the player-scaled
        // level wins. Example: levelOverride 0.5 with player level 20 floors to 10, so a level 7
        // spawner spawns at 10; a levelOverride of 0 leaves the spawner level in place.
        level = Mathf.Max(level, levelFromPlayer);

        // The monster is placed at a random point in the spawn area, facing right, and is linked
        // back to its spawner through SpawnerRef.
        GameEntity e = gameContext.CreateMonster(spawner.unit, level, spawner.GetRandomPointInSpawnArea(), Vector2.right, 0.5f);
        e.isActiveForQuest = spawnerEntity.isQuestSpawner && spawnerEntity.isActiveForQuest;
        e.AddSpawnerRef(spawnerEntity);
    }
}

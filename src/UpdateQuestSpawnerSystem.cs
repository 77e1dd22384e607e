using System.Collections.Generic;
using Entitas;
using System;
using UnityEngine;
using CatQuest;

// The plan for Killing all enemies in a room:
// We add the QuestSpawner component to spawners, which need to be active
// only while the matching room is being explored. Then, we remove that
// component when the room should no longer spawn enemies.
public sealed class UpdateQuestSpawnerSystem : ReactiveSystem<GameEntity> {
    readonly GameContext gameContext;
    GameStateContext gameStateContext;
    readonly IGroup<GameEntity> units;

    public UpdateQuestSpawnerSystem(Contexts contexts) : base(contexts.game) {
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
        units = gameContext.GetGroup(GameMatcher.AllOf(
                                         GameMatcher.Monster,
                                         GameMatcher.SpawnerRef));
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (GameEntity e in entities) {
            // Inactive spawners are ignored in both directions, so nothing spawns or despawns for
            // them.
            if (e.isActive) {
                if (e.isActiveForQuest) {
                    UnitSpawner spawnerLink = e.spawner.link;
                    // Refills the room with the difference between the planned count and the units
                    // alive. For example, currentCount 5 with spawnedCount 3 spawns 2. A deficit
                    // of zero or less spawns nothing.
                    int deficit = e.spawner.currentCount - e.spawner.spawnedCount;
                    while (deficit-- > 0) {
                        UnitSpawnerUtils.SpawnUnitForSpawner(gameContext, gameStateContext, e, false, true);
                    }
                } else {
                    // Any spawner that is not active for the quest despawns all its monsters after
                    // 0.5.
                    foreach (GameEntity unit in units) {
                        if (unit.spawnerRef.value == e) {
                            unit.AddDespawnCommand(0.5f);
                        }
                    }
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isQuestSpawner;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // Reacts when either QuestSpawner or ActiveForQuest is added or removed.
        return context.CreateCollector(
                   GameMatcher.AllOf(
                       GameMatcher.QuestSpawner,
                       GameMatcher.ActiveForQuest).AddedOrRemoved());
    }

    [Obsolete("SpawnUnitForSpawner is depreceated, please use UnitSpawnerUtils.SpawnUnitForSpawner instead.")]
    void SpawnUnitForSpawner(GameEntity spawnerEntity) {
        UnitSpawner link = spawnerEntity.spawner.link;
        int level = link.level;
        if (gameStateContext.isNewGamePlus) {
            level = link.level + Formula.NewGamePlusLevelAddition(gameStateContext.newGamePlusLevel.value);
        }
        GameEntity spawnedEntity = gameContext.CreateMonster(
                                       link.unit,
                                       level,
                                       link.GetRandomPointInSpawnArea(),
                                       Vector2.right,
                                       0.5f);
        spawnedEntity.isActiveForQuest = true;
        // Add SpawnerRef component, similar to UpdateUnitSpawnerSystem, so this unit can be despawned with its spawner
        spawnedEntity.AddSpawnerRef(spawnerEntity);
    }
}

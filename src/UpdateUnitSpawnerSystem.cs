/*
 * Each frame, counts timed spawners that are not quest spawners up toward their link's UnitCount.
 * While below that count, the timer runs; each time it completes, the count rises by one and the
 * timer resets to respawnTime. A unit is created only when the spawner is active, yet the count
 * rises either way.
 */
using System;
using Entitas;
using Viking.Logic;
using UnityEngine;
using CatQuest;

public sealed class UpdateUnitSpawnerSystem : IExecuteSystem {
    GameContext gameContext;
    GameStateContext gameStateContext;
    IGroup<GameEntity> entities;

    public UpdateUnitSpawnerSystem(Contexts contexts) {
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
        entities = gameContext.GetGroup(
                       GameMatcher.AllOf(
                           GameMatcher.Spawner,
                           GameMatcher.Timer).NoneOf(
                           GameMatcher.QuestSpawner));
    }

    public void Execute() {
        foreach (GameEntity e in entities) {
            var spawnerLink = e.spawner.link;
            // For example, with UnitCount 3 and currentCount 1, the timer runs; on completion a
            // unit may spawn and the count becomes 2. Once it reaches 3, the timer is paused.
            if (e.spawner.currentCount < spawnerLink.UnitCount) {
                if (e.isTimerComplete) {
                    if (e.isActive) {
                        UnitSpawnerUtils.SpawnUnitForSpawner(gameContext, gameStateContext, e, true, false);
                    }

                    // Raised even when inactive, so an inactive spawner still fills up;
                    // DestroyUnitSystem lowers it again when a linked monster dies.
                    e.spawner.currentCount++;
                    e.timer.remainingTime = spawnerLink.respawnTime;
                }

                e.timer.update = true;
            } else {
                e.timer.update = false;
            }
        }
    }

    [Obsolete("SpawnUnitForSpawner is depreceated, please use UnitSpawnerUtils.SpawnUnitForSpawner instead.")]
    void SpawnUnitForSpawner(GameEntity spawnerEntity) {
        UnitSpawner link = spawnerEntity.spawner.link;
        int level = link.level;
        if (gameStateContext.isNewGamePlus) {
            level = link.level + Formula.NewGamePlusLevelAddition(gameStateContext.newGamePlusLevel.value);
        }
        // The scaled game level can raise the spawn level but never lower it; levelOverride 0.5
        // with game level 7 floors 3.5 to 3, so a level of 2 becomes 3.
        int overrideLevel = Mathf.FloorToInt(link.levelOverride * Contexts.sharedInstance.gameState.level.value);
        level = Mathf.Max(level, overrideLevel);
        gameContext.CreateMonster(
            link.unit,
            level,
            link.GetRandomPointInSpawnArea(),
            Vector2.right,
            0.5f).AddSpawnerRef(spawnerEntity);
    }
}

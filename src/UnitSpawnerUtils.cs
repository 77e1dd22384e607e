/*
 * Derives a monster's level from its spawner and the game state, then creates the monster at a
 * random point in the spawn area, facing right and tagged with its spawner entity. The level is
 * computed in order: base level, plus the New Game Plus addition, then raised to an optional
 * player-based floor, then scaled by LevelFactor and rounded up.
 */
using Entitas;
using UnityEngine;
using CatQuest;

public static class UnitSpawnerUtils {
  public static void SpawnUnitForSpawner(GameContext gameContext, GameStateContext gameStateContext, 
    GameEntity spawnerEntity, bool hasOverrideLevel = false, 
    bool isActiveForQuest = false, float duration = 0.5f) {

    var spawner = spawnerEntity.spawner.link;
    int level = spawner.level;

    if (gameStateContext.isNewGamePlus) {
      level = spawner.level + Formula.NewGamePlusLevelAddition(gameStateContext.newGamePlusLevel.value);
    }

    if (hasOverrideLevel) {
      // The override floor scales the current gameState level, e.g. levelOverride 0.8 with level
      // 12 gives floor(9.6) = 9, and the spawn level never drops below it.
      int playerAvgLevel = Mathf.FloorToInt(spawner.levelOverride * Contexts.sharedInstance.gameState.level.value);
      level = Mathf.Max(level, playerAvgLevel);
    }

    // Rounding up happens after every other step, e.g. level 9 with LevelFactor 1.25 gives 11.25,
    // which becomes 12.
    level = Mathf.CeilToInt(level * spawner.LevelFactor);

    var entity = gameContext.CreateMonster(spawner.Unit, level, spawner.GetRandomPointInSpawnArea(), Vector2.right);
    entity.isActiveForQuest = isActiveForQuest;
    entity.AddSpawnerRef(spawnerEntity);
  }
}

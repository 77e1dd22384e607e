/*
 * Picks one living monster for a source entity by direction rather than distance. Every selector
 * skips killed monsters and returns the monster whose offset from the source makes the smallest
 * angle with a reference vector, or null if none qualify. The first two selectors have identical
 * bodies, and both measure against the source's facing. The cone selectors also read half of the
 * configured rangedWeaponAutoTargetAngle. While the source is moving, they drop any monster
 * outside that half-angle. One measures the cone against the movement direction, the other against
 * facing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CombatHelper {
  public static GameEntity PickNearestMonster(GameEntity source, List<GameEntity> monsters) {
    float moveMagnitude = source.moveDirection.value.sqrMagnitude;
    Vector2 sourceFacing = source.facing.value;

    var sourcePosition = source.position.value;
    GameEntity selectedTarget = null;

    float minAngle = float.PositiveInfinity;

    foreach (var monster in monsters) {
      if (monster.isKilled) continue;
      
      // Vector3.Angle is unsigned, from 0 to 180 degrees, so monsters 30 degrees to the left and
      // 30 degrees to the right of facing score the same.
      float angle = Vector3.Angle(sourceFacing, monster.position.value - sourcePosition); 

      // The comparison is strict, so on equal angles the monster earlier in the list stays
      // selected.
      if (angle < minAngle) {
        minAngle = angle;
        selectedTarget = monster;
      }
    }

    return selectedTarget;
  }

  public static GameEntity PickMonsterWithFacingPriority(GameEntity source, List<GameEntity> monsters) {
    float moveMagnitude = source.moveDirection.value.sqrMagnitude;
    Vector2 sourceFacing = source.facing.value;

    var sourcePosition = source.position.value;
    GameEntity selectedTarget = null;

    float minAngle = float.PositiveInfinity;

    foreach (var monster in monsters) {
      if (monster.isKilled) continue;
      
      float angle = Vector3.Angle(sourceFacing, monster.position.value - sourcePosition); 

      if (angle < minAngle) {
        minAngle = angle;
        selectedTarget = monster;
      }
    }

    return selectedTarget;
  }

  public static GameEntity PickMonsterWithMoveDirectionCone(GameEntity source, List<GameEntity> monsters) {
    Vector2 moveDirection = source.moveDirection.value;
    float moveMagnitude = moveDirection.sqrMagnitude;

    var sourcePosition = source.position.value;

    // The config value is the full cone width, so a setting of 90 accepts monsters up to 45
    // degrees on either side.
    float attackConeDegrees = Contexts.sharedInstance.config.gameConfig.value.rangedWeaponAutoTargetAngle / 2.0f;

    GameEntity selectedTarget = null;

    float minAngle = float.PositiveInfinity;

    foreach (var monster in monsters) {
      if (monster.isKilled) continue;

      // Unlike the other selectors, this one measures against the movement vector, not facing.
      float angle = Vector3.Angle(moveDirection, monster.position.value - sourcePosition);
      

      // The cone only applies while the squared move length exceeds float.Epsilon, so a source
      // standing still may pick any living monster at any angle.
      if (moveMagnitude > float.Epsilon && angle > attackConeDegrees) {
        continue;
      }

      if (angle < minAngle) {
        minAngle = angle;
        selectedTarget = monster;
      }
    }

    return selectedTarget;
  }

  public static GameEntity PickMonsterWithFacingCone(GameEntity source, List<GameEntity> monsters) {
    float moveMagnitude = source.moveDirection.value.sqrMagnitude;
    Vector2 sourceFacing = source.facing.value;

    var sourcePosition = source.position.value;

    float attackConeDegrees = Contexts.sharedInstance.config.gameConfig.value.rangedWeaponAutoTargetAngle / 2.0f;

    GameEntity selectedTarget = null;

    float minAngle = float.PositiveInfinity;

    foreach (var monster in monsters) {
      if (monster.isKilled) continue;

      float angle = Vector3.Angle(sourceFacing, monster.position.value - sourcePosition); 

      // Here the cone is tested against facing, but whether it applies still depends on the
      // movement vector, so a stationary source ignores the cone.
      if (moveMagnitude > float.Epsilon && angle > attackConeDegrees) {
        continue;
      }

      if (angle < minAngle) {
        minAngle = angle;
        selectedTarget = monster;
      }
    }

    return selectedTarget;
  }
}

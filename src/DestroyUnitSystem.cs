/*
 * Each frame, marks as destroyed the monsters that are killed and whose death animation has ended.
 * Before that, it spawns death VFX, death SFX and drops, unless a unit flag blocks each one. It
 * also strips AI behaviour and lowers the counts on the monster's spawner. Units with Despawned
 * are stripped of AI behaviour and marked destroyed with none of these effects.
 */
using UnityEngine;
using Viking.Logic;
using Viking.Audio;
using Entitas;

// Handles destruction of living units.
public sealed class DestroyUnitSystem : IExecuteSystem {
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> killed;
    readonly IGroup<GameEntity> despawned;

    public DestroyUnitSystem(Contexts contexts) {
        gameContext = contexts.game;
        killed = contexts.game.GetGroup(GameMatcher.AllOf(
                                            GameMatcher.Monster,
                                            GameMatcher.Killed));
        despawned = contexts.game.GetGroup(GameMatcher.AllOf(
                                               GameMatcher.Unit,
                                               GameMatcher.Despawned));
    }

    public void Execute() {
        foreach (GameEntity e in killed) {
            // A killed monster without DieAnimEnded is left alone and checked again each frame, so
            // its effects wait until the animation is over.
            if (e.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded)) {
                if (!e.unitFlags.value.HasUnitFlag(UnitFlags.CannotPlayDeathVFX)) {
                    // death vfx
                    Contexts.sharedInstance.game.CreateVFX(
                        Contexts.sharedInstance.config.gameConfig.value.deathVFXData,
                        e.position.value);
                }


                if (!e.unitFlags.value.HasUnitFlag(UnitFlags.CannotPlayDeathSFX)) {
                    // death sfx
                    Contexts.sharedInstance.audio.CreateSFX(e.unit.data.onGetKilledSFX);
                }

                if (!e.unitFlags.value.HasUnitFlag(UnitFlags.CannotSpawnDrops)) {
                    // drops
                    ScriptingUtils.SpawnDrops(e.unit.data, e.unitLevel.value, e.position.value);
                }

                if(e.hasAIBehavior) {
                    e.RemoveAIBehavior();
                }

                if (e.hasSpawnerRef) {
                    // Update the amount of kills for this spawner
                    SpawnerComponent c = e.spawnerRef.value.spawner;
                    // Without a link the spawner's counts stay unchanged.
                    if (c.link != null) {
                        // currentCount is the value UpdateUnitSpawnerSystem compares with the
                        // link's UnitCount before respawning, and spawnedCount is the one
                        // UnitSpawnedSystem raises; for example, currentCount 1 drops to 0 and
                        // triggers SpawnerCleared.
                        c.currentCount--;
                        c.spawnedCount--;
                        c.link.MonsterKilled();

                        // Deactivate spawner if the last monster from this spawner was killed
                        if (c.currentCount == 0) {
                            c.link.SpawnerCleared();
                        }
                    }
                }

                e.isDestroyed = true;
            }
        }

        // Despawned units get no VFX, SFX, drops or spawner bookkeeping.
        foreach (GameEntity e in despawned) {
            if(e.hasAIBehavior) {
                e.RemoveAIBehavior();
            }

            e.isDestroyed = true;
        }
    }
}

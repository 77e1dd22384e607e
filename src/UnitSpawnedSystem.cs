/*
 * When an entity gains the Spawned flag, raises spawnedCount on its spawner; DestroyUnitSystem
 * lowers the same count when a linked monster dies.
 */
using System.Collections.Generic;
using Entitas;

public class UnitSpawnedSystem : ReactiveSystem<GameEntity> {
    public UnitSpawnedSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            if (e.hasSpawnerRef) {
                e.spawnerRef.value.spawner.spawnedCount++;
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        // Rechecked in case the flag was removed before Execute.
        return entity.isSpawned;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(
                   GameMatcher.AllOf(GameMatcher.Spawned));
    }
}

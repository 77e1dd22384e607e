/*
 * Turns spike-trap spawn requests into pooled trap objects and tears down traps whose entity has
 * lost its View. Initialize fetches the pool service, so it must run before Execute. Each spawn
 * copies the spawner's settings onto the instance, sets it up, creates its entity and links the
 * spawner to it; handled entities are marked for cleanup.
 */
using UnityEngine;
using Entitas;

public class SpikeTrapSpawnSystem : IInitializeSystem, ISystem, IExecuteSystem
{
    private IGameObjectPoolService poolService;

    private GameContext game;
    private IGroup<GameEntity> spawnRequests;
    private IGroup<GameEntity> despawnRequests;

    public SpikeTrapSpawnSystem(Contexts contexts)
    {
        game = contexts.game;
        spawnRequests = game.GetGroup(GameMatcher.SpikeTrapSpawner);
        despawnRequests = game.GetGroup(GameMatcher.AllOf(GameMatcher.SpikeTrap).NoneOf(GameMatcher.View));
    }

    public void Initialize()
    {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    public void Execute()
    {
        // Spawn
        foreach(GameEntity e in spawnRequests)
        {
            SpikeTrapBehaviour spawnedTrap = poolService.GetInstance<SpikeTrapBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.spikeTrap);
            SetTrapData(spawnedTrap, e.spikeTrapSpawner.value);
            spawnedTrap.Setup();
            // The new entity is stored on both the trap and the spawner, linking all three
            // together.
            spawnedTrap.source = game.CreateActiveSpikeTrap(spawnedTrap);

            e.spikeTrapSpawner.value.spawnedEntity = spawnedTrap.source;

            e.markedForCleanup = true;
        }

        // Despawn
        foreach(GameEntity e in despawnRequests)
        {
            e.spikeTrap.value.Destroy();
            e.markedForCleanup = true;
        }
    }

    private void SetTrapData(SpikeTrapBehaviour trap, SpikeTrapSpawner data)
    {
        trap.activateOnTouch = data.activateOnTouch;
        trap.hideDelay = data.hideDelay;
        trap.alwaysLive = data.alwaysLive;

        // Cleared before copying, so durations from an earlier use of a pooled instance do not
        // accumulate.
        trap.durations.Clear();
        foreach(float d in data.durations)
        {
            trap.durations.Add(d);
        }

        trap.startLive = data.startLive;
        trap.damageInterval = data.damageInterval;

        trap.transform.SetPositionAndRotation(data.transform.position, data.transform.rotation);
        // Scale multiplies rather than replaces: a prefab scale of 2 and a spawner scale of 1.5
        // give 3.
        trap.transform.localScale = new Vector3(trap.transform.localScale.x * data.transform.localScale.x, trap.transform.localScale.y * data.transform.localScale.y, trap.transform.localScale.z * data.transform.localScale.z);

        trap.InitializeSpikes();
    }
}

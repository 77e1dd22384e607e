/// <summary>
/// Listener for the Spawned event, called by SpawnedEventSystem.
/// </summary>
public interface ISpawnedListener {

    void OnSpawned(GameEntity entity);
}

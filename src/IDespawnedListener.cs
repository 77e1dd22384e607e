/// <summary>
/// Listener for the Despawned event, called by DespawnedEventSystem.
/// </summary>
public interface IDespawnedListener {

    void OnDespawned(GameEntity entity);
}

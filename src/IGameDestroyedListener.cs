/// <summary>
/// Listener for the GameDestroyed event, called by GameDestroyedEventSystem.
/// </summary>
public interface IGameDestroyedListener {

    void OnDestroyed(GameEntity entity);
}

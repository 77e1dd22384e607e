/// <summary>
/// Listener for the GameStateDestroyed event, called by GameStateDestroyedEventSystem.
/// </summary>
public interface IGameStateDestroyedListener {

    void OnDestroyed(GameStateEntity entity);
}

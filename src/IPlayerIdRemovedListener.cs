/// <summary>
/// Listener for the PlayerIdRemoved event, called by PlayerIdRemovedEventSystem.
/// </summary>
public interface IPlayerIdRemovedListener {

    void OnPlayerIdRemoved(GameEntity entity);
}

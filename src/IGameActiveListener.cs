/// <summary>
/// Listener for the GameActive event, called by GameActiveEventSystem.
/// </summary>
public interface IGameActiveListener {

    void OnActive(GameEntity entity);
}

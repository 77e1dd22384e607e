/// <summary>
/// Listener for the PlayerId event, called by PlayerIdEventSystem.
/// </summary>
public interface IPlayerIdListener {

    void OnPlayerId(GameEntity entity, int value);
}

/// <summary>
/// Listener for the Defence event, called by DefenceEventSystem.
/// </summary>
public interface IDefenceListener {

    void OnDefence(GameEntity entity, int value);
}

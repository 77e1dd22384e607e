/// <summary>
/// Listener for the Killed event, called by KilledEventSystem.
/// </summary>
public interface IKilledListener {

    void OnKilled(GameEntity entity);
}

/// <summary>
/// Listener for the Revived event, called by RevivedEventSystem.
/// </summary>
public interface IRevivedListener {

    void OnRevived(GameEntity entity);
}

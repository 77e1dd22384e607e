/// <summary>
/// Listener for the ReviveCountRemoved event, called by ReviveCountRemovedEventSystem.
/// </summary>
public interface IReviveCountRemovedListener {

    void OnReviveCountRemoved(GameEntity entity);
}

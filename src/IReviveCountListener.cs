/// <summary>
/// Listener for the ReviveCount event, called by ReviveCountEventSystem.
/// </summary>
public interface IReviveCountListener {

    void OnReviveCount(GameEntity entity, int value);
}

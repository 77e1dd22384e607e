/// <summary>
/// Listener for the InCombatMode event, called by InCombatModeEventSystem.
/// </summary>
public interface IInCombatModeListener {

    void OnInCombatMode(GameEntity entity);
}

/// <summary>
/// Listener for the InCombatModeRemoved event, called by InCombatModeRemovedEventSystem.
/// </summary>
public interface IInCombatModeRemovedListener {

    void OnInCombatModeRemoved(GameEntity entity);
}

/// <summary>
/// Listener for the CombatDestroyed event, called by CombatDestroyedEventSystem.
/// </summary>
public interface ICombatDestroyedListener {

    void OnDestroyed(CombatEntity entity);
}

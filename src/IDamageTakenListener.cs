/// <summary>
/// Listener for the DamageTaken event, called by DamageTakenEventSystem.
/// </summary>
public interface IDamageTakenListener {

    void OnDamageTaken(GameEntity entity, int defenceHit, int healthHit);
}

/// <summary>
/// Listener for the Mana event, called by ManaEventSystem.
/// </summary>
public interface IManaListener {

    void OnMana(GameEntity entity, int value);
}

/// <summary>
/// Listener for the Gold event, called by GoldEventSystem.
/// </summary>
public interface IGoldListener {

    void OnGold(GameStateEntity entity, int value);
}

/// <summary>
/// Listener for the Environment event, called by EnvironmentEventSystem.
/// </summary>
public interface IEnvironmentListener {

    void OnEnvironment(GameStateEntity entity, CQ2.Environment value);
}

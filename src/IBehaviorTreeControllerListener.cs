/// <summary>
/// Listener for the BehaviorTreeController event, called by BehaviorTreeControllerEventSystem.
/// </summary>
public interface IBehaviorTreeControllerListener {

    void OnBehaviorTreeController(GameEntity entity, BehaviorTreeController value);
}

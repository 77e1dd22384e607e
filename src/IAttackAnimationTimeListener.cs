/// <summary>
/// Listener for the AttackAnimationTime event, called by AttackAnimationTimeEventSystem.
/// </summary>
public interface IAttackAnimationTimeListener {

    void OnAttackAnimationTime(GameEntity entity, float value);
}

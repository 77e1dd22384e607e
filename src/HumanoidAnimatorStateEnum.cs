/// <summary>
/// Animator state a PlayMaker action forces on a humanoid unit.
/// </summary>
public enum HumanoidAnimatorStateEnum {
    Idle,
    Wake,
    Hit,
    Die,
}

/*
 * Every frame, moves each VFX view that has a follow target to that target's position component,
 * skipping destroyed effects. The view must already exist, as CreateVFXSystem provides.
 */
using Entitas;

public sealed class VFXFollowTargetSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> entities;

    public VFXFollowTargetSystem(Contexts contexts)
    {
        this.entities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.VFX,
            GameMatcher.FollowTarget).NoneOf(GameMatcher.Destroyed));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            e.vFX.view.transform.position = e.followTarget.value.position.value;
        }
    }
}

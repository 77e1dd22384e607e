/*
 * When the AI-player marker is added to or removed from an entity that is a camera follow target,
 * its ProCamera2D target influence is set to 0 on both axes for AI players and 1 otherwise, so the
 * camera stops weighting AI-controlled entities.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SwitchCameraTargetSystem : ReactiveSystem<GameEntity>
{
    public SwitchCameraTargetSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var weight = entity.isAIPlayer ? 0 : 1.0f;
            var proCamera2DCameraTarget = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GetCameraTarget(entity.view.transform);
            // The final argument is the transition duration; passing 0 makes the change take
            // effect immediately.
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AdjustCameraTargetInfluence(proCamera2DCameraTarget, weight, weight, 0);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Only entities the camera follows are adjusted; other entities that change AI state are
        // ignored.
        return entity.hasCameraFollowTarget;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AIPlayer.AddedOrRemoved());
    }
}

/*
 * Keeps the ProCamera2D follow targets in step with entities that gain or change a camera follow
 * target. When an entity gets or replaces that component, its transform is removed from the camera
 * targets and added again. Player-controlled characters count fully and the camera centres on
 * them. AI players are added with no pull on the camera. Initialize turns following on for both
 * axes, and TearDown turns it off and clears every target.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

public sealed class CameraFollowSystem : ReactiveSystem<GameEntity>, IInitializeSystem, ITearDownSystem
{
    public CameraFollowSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // The trigger reacts to both adding and removing the component, but Filter then keeps only
        // entities that still carry it.
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.CameraFollowTarget).AddedOrRemoved());
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasCameraFollowTarget;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.hasCameraFollowTarget)
            {
                // An AI player is tracked with zero horizontal and vertical influence, so it stays
                // a target without moving the camera.
                if (e.isAIPlayer)
                {
                    // The target is removed before it is added, so replacing the component does
                    // not leave the same transform registered twice.
                    ProCamera2D.Instance.RemoveCameraTarget(e.cameraFollowTarget.transform);
                    ProCamera2D.Instance.AddCameraTarget(e.cameraFollowTarget.transform, 0f, 0f, 0f);
                }
                else
                {
                    ProCamera2D.Instance.RemoveCameraTarget(e.cameraFollowTarget.transform);
                    ProCamera2D.Instance.AddCameraTarget(e.cameraFollowTarget.transform, 1f, 1f, 0f);
                    // Only non-AI targets snap the camera at once; AI targets never trigger a
                    // recentre.
                    ProCamera2D.Instance.CenterOnTargets();
                }
            }
            else
            {
                ProCamera2D.Instance.RemoveCameraTarget(e.view.gameObject.transform);
            }
        }
    }

    void IInitializeSystem.Initialize()
    {
        ProCamera2D.Instance.FollowHorizontal = true;
        ProCamera2D.Instance.FollowVertical = true;
    }
    
    void ITearDownSystem.TearDown()
    {
        ProCamera2D.Instance.FollowHorizontal = false;
        ProCamera2D.Instance.FollowVertical = false;

        // Clearing the targets here means a later Initialize starts with no leftover transforms.
        ProCamera2D.Instance.RemoveAllCameraTargets();
    }
}

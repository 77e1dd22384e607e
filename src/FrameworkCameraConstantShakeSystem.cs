/*
 * Forwards constant-shake start and stop commands from framework entities to the camera service.
 * The service is read in Initialize rather than in the constructor, so Initialize must run before
 * the first Execute. Command entities are destroyed elsewhere, at cleanup.
 */
using System.Collections.Generic;
using Entitas;

public class FrameworkCameraConstantShakeSystem : ReactiveSystem<FrameworkEntity>, IInitializeSystem
{
    private FrameworkContext frameworkContext;
    private ICameraService cameraService;

    public FrameworkCameraConstantShakeSystem(Contexts contexts) : base(contexts.framework)
    {
        frameworkContext = contexts.framework;
    }

    /// <summary>
    /// If the service is replaced on the context later, this system keeps the one it read here.
    /// </summary>
    public void Initialize()
    {
        cameraService = frameworkContext.cameraService.value;
    }

    protected override void Execute(List<FrameworkEntity> entities)
    {
        foreach (var e in entities)
        {
            // One entity can carry both commands; start is sent first and then stop, so the stop
            // wins.
            if (e.hasCameraStartConstantShakeCommmand)
            {
                cameraService.ConstantShake(e.cameraStartConstantShakeCommmand.preset);
            }

            if (e.hasCameraStopConstantShakeCommmand)
            {
                cameraService.StopConstantShake(e.cameraStopConstantShakeCommmand.duration);
            }
        }
    }

    protected override bool Filter(FrameworkEntity entity)
    {
        // The filter drops entities whose command was removed between collection and execution.
        return entity.hasCameraStartConstantShakeCommmand || entity.hasCameraStopConstantShakeCommmand;
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context)
    {
        return context.CreateCollector(FrameworkMatcher.AnyOf(
            FrameworkMatcher.CameraStartConstantShakeCommmand,
            FrameworkMatcher.CameraStopConstantShakeCommmand
        ));
    }
}

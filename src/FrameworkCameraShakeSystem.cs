/*
 * Plays one-off camera shakes on the camera service for framework entities that get a shake
 * command. The service reference is read in Initialize, so Initialize must come before the first
 * Execute.
 */
using System.Collections.Generic;
using Entitas;

public class FrameworkCameraShakeSystem : ReactiveSystem<FrameworkEntity>, IInitializeSystem
{
    private FrameworkContext frameworkContext;
    private ICameraService cameraService;

    public FrameworkCameraShakeSystem(Contexts contexts) : base(contexts.framework)
    {
        frameworkContext = contexts.framework;
    }

    /// <summary>
    /// Reading the service here lets it be set on the context after construction but before
    /// initialization.
    /// </summary>
    public void Initialize()
    {
        cameraService = frameworkContext.cameraService.value;
    }

    protected override void Execute(List<FrameworkEntity> entities)
    {
        foreach (var ent in entities)
        {
            cameraService.Shake(ent.cameraShakeCommand.preset);
        }
    }

    /// <summary>
    /// Entities that lost the command before execution are skipped, so the preset access below does
    /// not fail.
    /// </summary>
    protected override bool Filter(FrameworkEntity entity)
    {
        return entity.hasCameraShakeCommand;
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context)
    {
        return context.CreateCollector(FrameworkMatcher.CameraShakeCommand);
    }
}

/*
 * Turns GUI zoom commands into calls on the camera service. Each command is handled once and then
 * flagged for cleanup, so the entity is not re-read on later frames.
 */
using System.Collections.Generic;
using CatQuest;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

public class CameraZoomSystem : ReactiveSystem<GUIEntity>
{
    private ICameraService cameraService;

    public CameraZoomSystem(Contexts contexts) : base(contexts.gUI)
    {
        // The camera service is read in the constructor, so it must already be set on the
        // framework context when this system is built.
        cameraService = contexts.framework.cameraService.value;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        return context.CreateCollector(GUIMatcher.CameraZoomCommand.Added());
    }

    protected override bool Filter(GUIEntity entity)
    {
        return true;
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (var entity in entities)
        {
            // Only In zooms in; every other command value falls through to a zoom out.
            if (entity.cameraZoomCommand.value == CameraZoomCommand.In)
            {
                cameraService.ZoomIn();
            }
            else
            {
                cameraService.ZoomOut();
            }
            
            // Flagging the entity here is what keeps the command from staying alive after it has
            // been handled.
            entity.markedForCleanup = true;
        }
    }
}

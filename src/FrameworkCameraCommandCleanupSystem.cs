/*
 * Destroys every framework entity carrying a camera shake, start-constant-shake or
 * stop-constant-shake command during cleanup. The shake systems read those commands during
 * execute, so this must run after them to keep each command for exactly one frame.
 */
using System.Collections.Generic;
using Entitas;

public class FrameworkCameraCommandCleanupSystem : ICleanupSystem
{
    IGroup<FrameworkEntity> group;
    /// <summary>
    /// The buffer is reused each frame, so cleanup allocates no new list.
    /// </summary>
    List<FrameworkEntity> entities = new List<FrameworkEntity>();

    public FrameworkCameraCommandCleanupSystem(Contexts contexts)
    {
        group = contexts.framework.GetGroup(
            FrameworkMatcher.AnyOf(
                FrameworkMatcher.CameraShakeCommand,
                FrameworkMatcher.CameraStartConstantShakeCommmand,
                FrameworkMatcher.CameraStopConstantShakeCommmand
            )
        );
    }

    public void Cleanup()
    {
        // The group is copied into the buffer first, because destroying entities removes them from
        // the group being walked.
        group.GetEntities(entities);

        for (int i = 0; i < entities.Count; i++)
        {
            entities[i].Destroy();
        }
    }
}

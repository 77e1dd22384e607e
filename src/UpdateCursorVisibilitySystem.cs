/*
 * Runs when an input entity's Cursor component is added or replaced, and copies its enabled flag
 * to Cursor.visible; UpdateCursorStateSystem reacts to the same trigger to set the lock mode.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Shows or hides the mouse cursor as the input context's cursor says.
/// </summary>
public sealed class UpdateCursorVisibilitySystem : ReactiveSystem<InputEntity>
{
    public UpdateCursorVisibilitySystem(Contexts contexts) : base(contexts.input)
    {
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            // Entities are handled in collected order, so if several changed in one frame, the
            // last one's flag is what stays.
            Cursor.visible = e.cursor.enabled;
        }
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasCursor;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.Cursor);
    }
}

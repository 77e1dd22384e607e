using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Locks the mouse cursor while the input context hides it and frees it while it is shown.
/// </summary>
public sealed class UpdateCursorStateSystem : ReactiveSystem<InputEntity>
{
    public UpdateCursorStateSystem(Contexts contexts) : base(contexts.input)
    {
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            Cursor.lockState = e.cursor.enabled ? CursorLockMode.None : CursorLockMode.Locked;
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

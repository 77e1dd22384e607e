/*
 * Reactive system on the Input context. It collects entities whose InputAxis component is added or
 * replaced.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using CatQuest;

public sealed class DebugRewiredSystem : ReactiveSystem<InputEntity>
{
    public DebugRewiredSystem(Contexts contexts) : base(contexts.input) { }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.InputAxis);
    }

    protected override bool Filter(InputEntity entity)
    {
        // Checks again because an entity can lose InputAxis between being collected and being
        // executed.
        return entity.hasInputAxis;
    }

    protected override void Execute(List<InputEntity> entities)
    {
    
    }
}

/*
 * Destroys entities in the game, combat and GUI contexts once they gain a Cleanup component, as
 * long as they are still marked for cleanup when the batch runs.
 */
using Entitas;
using System.Collections.Generic;

public sealed class MultiCleanupSystem : MultiReactiveSystem<IMultiCleanupEntity, Contexts>
{
    public MultiCleanupSystem(Contexts contexts) : base(contexts)
    {
    }

    protected override void Execute(List<IMultiCleanupEntity> entities)
    {
        foreach (var e in entities)
        {
            e.Destroy();
        }
    }

    /// <summary>
    /// Checked again at execution because the flag may be cleared between collection and this run.
    /// </summary>
    protected override bool Filter(IMultiCleanupEntity entity)
    {
        return entity.markedForCleanup;
    }

    protected override ICollector[] GetTrigger(Contexts contexts)
    {
        return new ICollector[]{
            contexts.game.CreateCollector(GameMatcher.Cleanup),
            contexts.combat.CreateCollector(CombatMatcher.Cleanup),
            contexts.gUI.CreateCollector(GUIMatcher.Cleanup)
        };
    }
}

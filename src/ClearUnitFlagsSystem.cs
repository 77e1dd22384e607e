/*
 * At cleanup each frame, clears the one-frame Spawned, Despawned and Revived flags on every entity
 * that has a unit view controller.
 */
using Entitas;

public class ClearUnitFlagsSystem : ICleanupSystem
{
    private readonly IGroup<GameEntity> group;

    public ClearUnitFlagsSystem(Contexts contexts)
	{
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController));
	}

    public void Cleanup()
    {
        foreach(var e in group)
        {
            e.isSpawned = false;
            e.isDespawned = false;
            e.isRevived = false;
        }
	}
}

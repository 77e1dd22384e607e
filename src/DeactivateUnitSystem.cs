/*
 * Each frame, deactivates non-player units flagged ToBeDeactivated and clears the flag on all of
 * them.
 */
using System.Collections.Generic;
using Entitas;

public class DeactivateUnitSystem : IExecuteSystem
{
	private IGroup<GameEntity> group;
	private List<GameEntity> entities = new List<GameEntity>();

	public DeactivateUnitSystem(Contexts contexts)
	{
		group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.ToBeDeactivated).NoneOf(GameMatcher.PlayerControlled));
	}

	public void Execute()
	{
		group.GetEntities(entities);

		foreach(var e in entities)
		{
			e.isActive = false;
			
			// A monster whose spawner is still active is only hidden and keeps its view
			// controller, so ActivateUnitSystem can show it again. If the spawner is inactive, the
			// monster gets a DespawnCommand, which DespawnUnitSystem handles.
			if(e.isMonster && e.hasSpawnerRef)
			{
				if(e.spawnerRef.value.isActive)
				{
					e.unitViewController.value.Deactivate(0.5f, false);
				}
				else
				{
					e.ReplaceDespawnCommand(0.5f);
				}
			}

			if(e.isNPC)
			{
				e.unitViewController.value.Deactivate(0.5f, false);
			}

			e.isToBeDeactivated = false;
		}
	}
}

/*
 * Each frame, activates monsters and NPCs that have a view controller and are flagged
 * ToBeActivated, excluding player-controlled units; the flag is cleared on every matching entity.
 */
using System.Collections.Generic;
using Entitas;

public class ActivateUnitSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;
    private List<GameEntity> entities = new List<GameEntity>();

    public ActivateUnitSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.ToBeActivated).NoneOf(GameMatcher.PlayerControlled));
    }

    public void Execute()
    {
        // Copying into the list lets the loop clear the flag, which removes entities from the
        // group.
        group.GetEntities(entities);

        foreach(var e in entities)
        {
            if(e.isMonster || e.isNPC)
            {
                e.isActive = true;
                e.unitViewController.value.Activate(0.5f);
            }

            e.isToBeActivated = false;
        }
    }
}

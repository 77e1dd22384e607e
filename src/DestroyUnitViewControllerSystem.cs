/*
 * Each frame, deactivates and removes the view controller of every entity that has one and is
 * marked Destroyed.
 */
using System.Collections.Generic;
using Entitas;

public class DestroyUnitViewControllerSystem : IExecuteSystem {
    IGroup<GameEntity> group;

    List<GameEntity> entities = new List<GameEntity>();

    public DestroyUnitViewControllerSystem(Contexts contexts) {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.Destroyed));
    }

    public void Execute() {
        // Entities are copied into a reused list because removing UnitViewController takes each
        // entity out of the group being walked.
        group.GetEntities(entities);

        foreach (GameEntity e in entities) {
            e.unitViewController.value.Deactivate(0f, true);
            e.RemoveUnitViewController();
        }
    }
}

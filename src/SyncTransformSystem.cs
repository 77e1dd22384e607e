/*
 * Every frame, copies each unit view's transform position into its entity's position by assigning
 * the field directly, which raises no component-replaced event.
 */
using Entitas;
using UnityEngine;

public class SyncTransformSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;
    public SyncTransformSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.UnitViewController);
    }

    public void Execute()
    {
        foreach (var e in group)
        {
            var viewController = e.unitViewController.value;
            e.position.value = viewController.transform.position;
        }
    }
}

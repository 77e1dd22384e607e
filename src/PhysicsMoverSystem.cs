/*
 * Moves every entity that has a Rigidbody2D, move direction and move speed by one fixed step per
 * execution. If the entity's unit constraints or flags forbid moving, its velocity is zeroed
 * instead.
 */
using UnityEngine;
using Gardaro.Framework;

// Handles MovementSpeed and InputDirection
public class PhysicsMoverSystem : Entitas.IInitializeSystem, Entitas.ISystem, Entitas.IExecuteSystem
{
    // Contexts
    private ITimeService                timeService;

    // Groups
    private readonly Entitas.IGroup<GameEntity> movers;

    public PhysicsMoverSystem(Contexts contexts)
    {
        // Initialize Groups fields.
        movers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Rigidbody2D, GameMatcher.MoveDirection, GameMatcher.MoveSpeed));
    }

    public void Initialize()
    {
        // Taken from the shared contexts rather than the constructor argument, and only in
        // Initialize, so Execute needs Initialize to have run first.
        timeService     = Contexts.sharedInstance.framework.timeService.value;
    }

    public void Execute()
    {
        float fixedDeltaTime = timeService.fixedDeltaTime;
        var velocity = Vector2.zero;
        foreach (GameEntity e in movers)
        {
            var rigidbody = e.rigidbody2D.value;
            if (Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotMove) ||
                Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotMoveOnItsOwn))
            {
                rigidbody.velocity = velocity;
            }
            else
            {
                // The step is direction times speed times fixed delta: direction (1,0), speed 5
                // and fixed delta 0.02 move the body 0.1 units.
                rigidbody.MovePosition(rigidbody.position + e.moveDirection.value * e.moveSpeed.value * fixedDeltaTime);
            }
        }
    }
}

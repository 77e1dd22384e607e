/*
 * Groups the physics-mode, mover and projectile physics systems into one feature, added in that
 * order.
 */
using Entitas;
using UnityEngine;
using Gardaro.Framework;

public class PhysicsSystems : Feature
{
    public PhysicsSystems(Contexts contexts)
    {
        Add(new ExecutePhysicsSystem(contexts));
        Add(new PhysicsMoverSystem(contexts));
        Add(new ProjectilePhysicsSystems(contexts));
    }
}

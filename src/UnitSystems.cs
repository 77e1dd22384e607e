/*
 * Groups the unit systems into one feature. An Entitas Feature runs its children in the order they
 * are added, so swapping runs before spawner updates, spawning before view controller creation and
 * teleport, and flag clearing last.
 */
using UnityEngine.AI;
using Viking.Logic;

public sealed class UnitSystems : Feature {
    public UnitSystems(Contexts contexts) {
        Add(new SwapPlayerSystem(contexts));
        Add(new CreateUnitSpawnerSystem(contexts));
        Add(new ActivateUnitSpawnerSystem(contexts));
        Add(new DeactivateUnitSpawnerSystem(contexts));
        Add(new UpdateUnitSpawnerSystem(contexts));
        Add(new UpdateQuestSpawnerSystem(contexts));
        // Adds the teleport command that TeleportUnitSystem, further down, consumes once the
        // entity also has a rigidbody and view.
        Add(new SpawnUnitSystem(contexts));
        Add(new CreateUnitViewControllerSystem(contexts));
        Add(new ActivateUnitSystem(contexts));
        Add(new DeactivateUnitSystem(contexts));
        Add(new DespawnUnitSystem(contexts));
        Add(new UnitSpawnedSystem(contexts));
        Add(new UnitFlagsSystem(contexts));
        Add(new TeleportUnitSystem(contexts));
        Add(new PlayerCollectorSystem(contexts));
        Add(new PlayerColliderSystem(contexts));
        Add(new MonsterKilledSystem(contexts));
        Add(new PlayerKilledSystem(contexts));
        Add(new UpdateRigidBodyConstraintSystem(contexts));
        Add(new ClearPlayerCommandSystem(contexts));
        Add(new ClearUnitFlagsSystem(contexts));
    }
}

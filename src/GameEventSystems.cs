/// <summary>
/// The event systems of the Game context, ordered by priority, then by name.
/// </summary>
public sealed class GameEventSystems : Feature {

    public GameEventSystems(Contexts contexts) {
        Add(new AttackAnimationTimeEventSystem(contexts)); // priority: 0
        Add(new BehaviorTreeControllerEventSystem(contexts)); // priority: 0
        Add(new DamageTakenEventSystem(contexts)); // priority: 0
        Add(new DefenceEventSystem(contexts)); // priority: 0
        Add(new DespawnedEventSystem(contexts)); // priority: 0
        Add(new GameActiveEventSystem(contexts)); // priority: 0
        Add(new GameDestroyedEventSystem(contexts)); // priority: 0
        Add(new HealthEventSystem(contexts)); // priority: 0
        Add(new InCombatModeEventSystem(contexts)); // priority: 0
        Add(new InCombatModeRemovedEventSystem(contexts)); // priority: 0
        Add(new KilledEventSystem(contexts)); // priority: 0
        Add(new LastSpellUsedEventSystem(contexts)); // priority: 0
        Add(new ManaEventSystem(contexts)); // priority: 0
        Add(new PlayerIdRemovedEventSystem(contexts)); // priority: 0
        Add(new RangedWeaponHPReductionEventSystem(contexts)); // priority: 0
        Add(new RangedWeaponHPReductionRemovedEventSystem(contexts)); // priority: 0
        Add(new ReviveCountEventSystem(contexts)); // priority: 0
        Add(new ReviveCountRemovedEventSystem(contexts)); // priority: 0
        Add(new RevivedEventSystem(contexts)); // priority: 0
        Add(new SpawnedEventSystem(contexts)); // priority: 0
        Add(new SpellStatusRefEventSystem(contexts)); // priority: 0
        Add(new PlayerIdEventSystem(contexts)); // priority: 1
    }
}

/// <summary>
/// Bundles combat cleanup into one Feature that holds a single system, added in the constructor.
/// </summary>
public sealed class CombatCleanupSystems : Feature {

    public CombatCleanupSystems(Contexts contexts) {
        Add(new DestroyDestroyedCombatSystem(contexts));
    }
}

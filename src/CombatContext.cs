/// <summary>
/// Creates the combat entity store, with slots sized by TotalComponents and creation indices
/// starting at 0. It takes its names and types from CombatComponentsLookup, gives each entity an
/// Entitas.UnsafeAERC and builds CombatEntity instances.
/// </summary>
public sealed class CombatContext : Entitas.Context<CombatEntity> {

    public CombatContext()
            : base(
                CombatComponentsLookup.TotalComponents,
                0,
                new Entitas.ContextInfo(
                    "Combat",
                    CombatComponentsLookup.componentNames,
                    CombatComponentsLookup.componentTypes
                ),
                entity => new Entitas.UnsafeAERC(),
                () => new CombatEntity()
            ) {
    }
}

/// <summary>
/// Tags component types for the Entitas context named "Combat" during code generation.
/// </summary>
public sealed class CombatAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public CombatAttribute()
        : base("Combat") {
    }
}

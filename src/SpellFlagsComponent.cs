/// <summary>
/// Entitas component holding a SpellFlags value, excluded from code generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerateAttribute(false)]
public sealed class SpellFlagsComponent : Entitas.IComponent {
    public SpellFlags value;
}

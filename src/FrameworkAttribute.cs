/// <summary>
/// Tags component classes as members of the "Framework" context through the Entitas base attribute.
/// </summary>
public sealed class FrameworkAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public FrameworkAttribute() : base("Framework") {
    }
}

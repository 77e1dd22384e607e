/// <summary>
/// Marks component classes as belonging to the context named "World".
/// </summary>
public sealed class WorldAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public WorldAttribute() : base("World") {
    }
}

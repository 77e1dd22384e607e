/*
 * Marks component types as belonging to the WorldGrid context.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class WorldGridAttribute : ContextAttribute {

    public WorldGridAttribute() : base("WorldGrid") {}
}

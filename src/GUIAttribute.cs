/*
 * Marks components as belonging to the Entitas context named "GUI".
 */
using Entitas.CodeGeneration.Attributes;

public sealed class GUIAttribute : ContextAttribute {
    public GUIAttribute() : base("GUI") {
    }
}

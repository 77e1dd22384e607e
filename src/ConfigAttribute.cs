/// <summary>
/// Assigns a component to the context named "Config" through the base attribute.
/// </summary>
public sealed class ConfigAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {
    public ConfigAttribute() : base("Config") {
    }
}

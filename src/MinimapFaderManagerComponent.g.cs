using Entitas;

[World, Entitas.CodeGeneration.Attributes.Unique]
public class MinimapFaderManagerComponent : IComponent
{
    public MinimapFaderManager value;
}

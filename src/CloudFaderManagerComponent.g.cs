using Entitas;

[World, Entitas.CodeGeneration.Attributes.Unique]
public class CloudFaderManagerComponent : IComponent
{
    public CloudFaderManager value;
}

/// <summary>
/// Entitas component holding one AirshipCommand value for an entity.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AirshipCommandComponent : Entitas.IComponent {

    public AirshipCommand value;
}

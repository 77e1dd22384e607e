/// <summary>
/// Combat-context component storing one DamageType value per entity.
/// </summary>
[Combat]
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class DamageTypeComponent : Entitas.IComponent {

    public DamageType value;
}

/// <summary>
/// Combat-context component storing one ElementalType value per entity.
/// </summary>
[Combat]
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ElementalTypeComponent : Entitas.IComponent {

    public ElementalType value;
}

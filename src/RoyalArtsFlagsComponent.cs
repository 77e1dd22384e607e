/// <summary>
/// Entitas component holding one RoyalArtsFlags value for an entity.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class RoyalArtsFlagsComponent : Entitas.IComponent {

    public RoyalArtsFlags value;
}

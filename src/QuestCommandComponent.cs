/// <summary>
/// Entitas component holding one QuestCommand value for an entity.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class QuestCommandComponent : Entitas.IComponent {

    public QuestCommand value;
}

/// <summary>
/// The Active API shared by the entity types of every context that holds ActiveComponent.
/// </summary>
public interface IActiveEntity {

    bool isActive { get; set; }
}

/// <summary>
/// The ToBeDeactivated API shared by the entity types of every context that holds
/// ToBeDeactivatedComponent.
/// </summary>
public interface IToBeDeactivatedEntity {

    bool isToBeDeactivated { get; set; }
}

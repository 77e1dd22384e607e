/// <summary>
/// The ToBeActivated API shared by the entity types of every context that holds
/// ToBeActivatedComponent.
/// </summary>
public interface IToBeActivatedEntity {

    bool isToBeActivated { get; set; }
}

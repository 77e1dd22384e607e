/// <summary>
/// The Destroyed API shared by the entity types of every context that holds DestroyedComponent.
/// </summary>
public interface IDestroyedEntity {

    bool isDestroyed { get; set; }
}

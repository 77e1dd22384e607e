/// <summary>
/// The Cleanup API shared by the entity types of every context that holds CleanupComponent.
/// </summary>
public interface ICleanupEntity {

    bool markedForCleanup { get; set; }
}

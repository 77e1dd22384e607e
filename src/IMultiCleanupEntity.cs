/// <summary>
/// An entity of any context that MultiCleanupSystem destroys once it is marked for cleanup.
/// </summary>
public interface IMultiCleanupEntity : Entitas.IEntity {

    bool markedForCleanup { get; set; }
}

/// <summary>
/// Listener for the WorldGridActive event, called by WorldGridActiveEventSystem.
/// </summary>
public interface IWorldGridActiveListener {

    void OnActive(WorldGridEntity entity);
}

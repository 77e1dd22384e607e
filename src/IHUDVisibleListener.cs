/// <summary>
/// Listener for the HUDVisible event, called by HUDVisibleEventSystem.
/// </summary>
public interface IHUDVisibleListener {

    void OnHUDVisible(GUIEntity entity, bool value);
}

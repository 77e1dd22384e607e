/// <summary>
/// Listener for the UIInput event, called by UIInputEventSystem.
/// </summary>
public interface IUIInputListener {

    void OnUIInput(GUIEntity entity, int playerID, UIInputActions action);
}

/// <summary>
/// Receives the UI input of the panel stack.
/// </summary>
public interface IUIInputInterface
{
    void ProcessInput(int playerID, UIInputActions action);
}

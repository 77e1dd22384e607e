/// <summary>
/// A menu or menu item that takes UI input; returns whether it used the action.
/// </summary>
public interface IInputHandler
{
    bool HandleInput(int playerId, UIInputActions action);
}

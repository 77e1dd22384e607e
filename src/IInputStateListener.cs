/// <summary>
/// Listener for the InputState event, called by InputStateEventSystem.
/// </summary>
public interface IInputStateListener {

    void OnInputState(InputEntity entity, InputState value);
}

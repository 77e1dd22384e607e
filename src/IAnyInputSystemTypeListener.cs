/// <summary>
/// Listener for the AnyInputSystemType event, called by AnyInputSystemTypeEventSystem.
/// </summary>
public interface IAnyInputSystemTypeListener {

    void OnAnyInputSystemType(InputEntity entity, InputSystemType value);
}

/// <summary>
/// Holds the listeners of the InputState event on the entity they watch.
/// </summary>
[Input]
public sealed class InputStateListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IInputStateListener> value;
}

/// <summary>
/// Holds the listeners of the UIInput event on the entity they watch.
/// </summary>
[GUI]
public sealed class UIInputListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IUIInputListener> value;
}

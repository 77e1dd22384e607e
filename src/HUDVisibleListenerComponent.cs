/// <summary>
/// Holds the listeners of the HUDVisible event on the entity they watch.
/// </summary>
[GUI]
public sealed class HUDVisibleListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IHUDVisibleListener> value;
}

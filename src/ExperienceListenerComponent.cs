/// <summary>
/// Holds the listeners of the Experience event on the entity they watch.
/// </summary>
[GameState]
public sealed class ExperienceListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IExperienceListener> value;
}

/// <summary>
/// Holds the listeners of the Level event on the entity they watch.
/// </summary>
[GameState]
public sealed class LevelListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ILevelListener> value;
}

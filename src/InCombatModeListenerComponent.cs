/// <summary>
/// Holds the listeners of the InCombatMode event on the entity they watch.
/// </summary>
[Game]
public sealed class InCombatModeListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IInCombatModeListener> value;
}

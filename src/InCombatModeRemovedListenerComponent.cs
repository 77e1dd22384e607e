/// <summary>
/// Holds the listeners of the InCombatModeRemoved event on the entity they watch.
/// </summary>
[Game]
public sealed class InCombatModeRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IInCombatModeRemovedListener> value;
}

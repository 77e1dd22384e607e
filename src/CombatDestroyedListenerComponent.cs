/// <summary>
/// Holds the listeners of the CombatDestroyed event on the entity they watch.
/// </summary>
[Combat]
public sealed class CombatDestroyedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ICombatDestroyedListener> value;
}

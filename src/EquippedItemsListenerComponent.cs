/// <summary>
/// Holds the listeners of the EquippedItems event on the entity they watch.
/// </summary>
[GameState]
public sealed class EquippedItemsListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IEquippedItemsListener> value;
}

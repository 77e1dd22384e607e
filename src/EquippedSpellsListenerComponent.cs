/// <summary>
/// Holds the listeners of the EquippedSpells event on the entity they watch.
/// </summary>
[GameState]
public sealed class EquippedSpellsListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IEquippedSpellsListener> value;
}

/// <summary>
/// Holds the listeners of the SpellsAttainedList event on the entity they watch.
/// </summary>
[GameState]
public sealed class SpellsAttainedListListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ISpellsAttainedListListener> value;
}

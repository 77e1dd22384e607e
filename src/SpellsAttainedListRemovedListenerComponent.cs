/// <summary>
/// Holds the listeners of the SpellsAttainedListRemoved event on the entity they watch.
/// </summary>
[GameState]
public sealed class SpellsAttainedListRemovedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ISpellsAttainedListRemovedListener> value;
}

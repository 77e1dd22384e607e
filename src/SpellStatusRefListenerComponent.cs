/// <summary>
/// Holds the listeners of the SpellStatusRef event on the entity they watch.
/// </summary>
[Game]
public sealed class SpellStatusRefListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ISpellStatusRefListener> value;
}

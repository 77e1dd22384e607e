/// <summary>
/// Holds the listeners of the LastSpellUsed event on the entity they watch.
/// </summary>
[Game]
public sealed class LastSpellUsedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<ILastSpellUsedListener> value;
}

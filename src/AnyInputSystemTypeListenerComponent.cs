/// <summary>
/// Holds the listeners of the AnyInputSystemType event on the entity they watch.
/// </summary>
[Input]
public sealed class AnyInputSystemTypeListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IAnyInputSystemTypeListener> value;
}

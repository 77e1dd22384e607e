/// <summary>
/// Holds the listeners of the AudioDestroyed event on the entity they watch.
/// </summary>
[Audio]
public sealed class AudioDestroyedListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IAudioDestroyedListener> value;
}

/// <summary>
/// Listener for the AudioDestroyed event, called by AudioDestroyedEventSystem.
/// </summary>
public interface IAudioDestroyedListener {

    void OnDestroyed(AudioEntity entity);
}

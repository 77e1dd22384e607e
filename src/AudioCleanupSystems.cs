/// <summary>
/// Groups the Audio cleanup into one Feature holding a single DestroyDestroyedAudioSystem built
/// from the shared contexts.
/// </summary>
public sealed class AudioCleanupSystems : Feature
{
    public AudioCleanupSystems(Contexts contexts) : base()
    {
        Add(new DestroyDestroyedAudioSystem(contexts));
    }
}
